/*
 * Dictionary-backed registry base. register replaces any existing entry for the key, unregister
 * ignores missing keys, and getByKey returns default(ValueType), null for reference types, when
 * the key is absent.
 */
using System.Collections.Generic;
using UnityEngine;

public class RegisterAble<KeyType, ValueType>
{
    protected Dictionary<KeyType, ValueType> m_registed = new Dictionary<KeyType, ValueType>();

    protected void register(KeyType key, ValueType value)
    {
        m_registed[key] = value;
    }

    protected void unregister(KeyType key)
    {
        if (m_registed.ContainsKey(key))
        {
            m_registed.Remove(key);
        }
    }
    public virtual void unregisterAll()
    {
        m_registed.Clear();
    }

    protected ValueType getByKey(KeyType key)
    {
        if (m_registed.ContainsKey(key))
        {
            return m_registed[key];
        }
        return default(ValueType);
    }

    protected Dictionary<KeyType, ValueType>.KeyCollection getAllKeys()
    {
        // This is the live key view, so adding or removing entries while iterating it throws.
        return m_registed.Keys;
    }
}
