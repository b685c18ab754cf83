using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// 门面：holds the managers, the commands and the views, and carries the messages between them.
    /// </summary>
    public class Facade
    {
        /// <summary>
        /// The last facade made; views register with it.
        /// </summary>
        public static Facade current;

        private Dictionary<string, object> managers = new Dictionary<string, object>();
        private Dictionary<string, Type> commands = new Dictionary<string, Type>();
        private Dictionary<string, List<IView>> views = new Dictionary<string, List<IView>>();
        private GameObject managerObject;

        public Facade()
        {
            current = this;
            InitFramework();
        }

        /// <summary>
        /// 初始化：subclasses register their commands here.
        /// </summary>
        protected virtual void InitFramework()
        {
        }

        public void RegisterCommand(string name, Type commandType)
        {
            commands[name] = commandType;
        }

        public void RemoveMultiCommand(params string[] names)
        {
            foreach (string name in names)
            {
                commands.Remove(name);
            }
        }

        public void RegisterView(IView view, List<string> messageNames)
        {
            foreach (string name in messageNames)
            {
                if (!views.ContainsKey(name))
                {
                    views[name] = new List<IView>();
                }
                views[name].Add(view);
            }
        }

        public void RemoveView(IView view, List<string> messageNames)
        {
            foreach (string name in messageNames)
            {
                if (views.ContainsKey(name))
                {
                    views[name].Remove(view);
                }
            }
        }

        public void SendMessageCommand(string name)
        {
            SendMessageCommand(name, null);
        }

        public void SendMessageCommand(string name, object body1, object body2)
        {
            SendMessageCommand(name, new object[] { body1, body2 });
        }

        /// <summary>
        /// A new instance of the command registered under the name runs it, then every view
        /// registered for it gets it.
        /// </summary>
        public void SendMessageCommand(string name, object body)
        {
            IMessage message = new Message(name, body);
            Type commandType;
            if (commands.TryGetValue(name, out commandType))
            {
                ((ICommand)Activator.CreateInstance(commandType)).Execute(message);
            }
            List<IView> list;
            if (views.TryGetValue(name, out list))
            {
                foreach (IView view in list.ToArray())
                {
                    view.OnMessage(message);
                }
            }
        }

        public void AddManager(string name, object manager)
        {
            managers[name] = manager;
        }

        /// <summary>
        /// Adds T to the one GameObject that holds the managers.
        /// </summary>
        public void AddManager<T>(string name) where T : Component
        {
            if (managerObject == null)
            {
                managerObject = new GameObject("Managers");
            }
            managers[name] = managerObject.AddComponent<T>();
        }

        public T GetManager<T>(string name) where T : class
        {
            object manager;
            managers.TryGetValue(name, out manager);
            return manager as T;
        }
    }
}
