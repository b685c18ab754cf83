namespace Framework
{
    /// <summary>
    /// 消息：a name, and a body that the sender chooses.
    /// </summary>
    public interface IMessage
    {
        string Name { get; }
        object Body { get; }
    }

    public class Message : IMessage
    {
        public string Name { get; private set; }
        public object Body { get; private set; }

        public Message(string name, object body)
        {
            Name = name;
            Body = body;
        }
    }

    /// <summary>
    /// 命令：run when a message of its name is sent.
    /// </summary>
    public interface ICommand
    {
        void Execute(IMessage message);
    }

    /// <summary>
    /// 视图：gets the messages it registered for.
    /// </summary>
    public interface IView
    {
        void OnMessage(IMessage message);
    }
}
