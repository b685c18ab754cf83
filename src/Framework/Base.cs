using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Base for the managers and views; a view registers here for the messages of those names.
    /// </summary>
    public class Base : MonoBehaviour
    {
        public void RegisterMessage(IView view, List<string> messageNames)
        {
            Facade.current.RegisterView(view, messageNames);
        }

        /// <summary>
        /// Removing a name that the view never registered is no error.
        /// </summary>
        public void RemoveMessage(IView view, List<string> messageNames)
        {
            Facade.current.RemoveView(view, messageNames);
        }
    }

    public class Manager : Base
    {
    }
}
