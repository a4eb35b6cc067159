using System.Collections.Generic;

namespace BehaviourTree
{
    /// <summary>
    /// 黑板: values the nodes of one tree share by name.
    /// </summary>
    public class Blackboard
    {
        private Dictionary<string, object> datas = new Dictionary<string, object>();

        /// <summary>
        /// Adding a name again replaces its value.
        /// </summary>
        public void AddData(string name, object value)
        {
            datas[name] = value;
        }

        /// <summary>
        /// A missing name gives null.
        /// </summary>
        public object GetData(string name)
        {
            object value;
            datas.TryGetValue(name, out value);
            return value;
        }

        /// <summary>
        /// A missing name, or a value of another type, gives default(T).
        /// </summary>
        public T GetData<T>(string name)
        {
            object value = GetData(name);
            return value is T ? (T)value : default(T);
        }
    }
}
