using System.Collections.Generic;
using UnityEngine;

namespace LocalModels
{
    /// <summary>
    /// One local table. Its rows load once, on first use, from the TextAsset "datas/" + the
    /// builder's file name (through ResourcesExt, so a downloaded bundle can replace it), read one
    /// bean after another until the bytes end.
    /// </summary>
    public abstract class LocalModel<T, K> where T : LocalBean
    {
        private List<T> allElements;
        private Dictionary<K, T> elementsByKey;

        protected abstract BeanBuilder GetBuilder();

        protected abstract K GetBeanKey(T bean);

        private void load()
        {
            allElements = new List<T>();
            elementsByKey = new Dictionary<K, T>();
            BeanBuilder builder = GetBuilder();
            TextAsset textAsset = ResourcesExt.Load("datas/" + builder.GetFilename(), typeof(TextAsset)) as TextAsset;
            byte[] raws = textAsset.bytes;
            int position = 0;
            while (position >= 0 && position < raws.Length)
            {
                T bean = (T)builder.createBean();
                position = bean.readFromBytes(raws, position);
                if (position >= 0)
                {
                    allElements.Add(bean);
                    // A repeated key keeps the later row.
                    elementsByKey[GetBeanKey(bean)] = bean;
                }
            }
        }

        /// <summary>
        /// An unknown key gives null.
        /// </summary>
        public T GetElementById(K id)
        {
            if (allElements == null)
            {
                load();
            }
            T bean;
            elementsByKey.TryGetValue(id, out bean);
            return bean;
        }

        /// <summary>
        /// Every row, in file order.
        /// </summary>
        public List<T> GetAllElement()
        {
            if (allElements == null)
            {
                load();
            }
            return allElements;
        }
    }
}
