/*
 * Keeps data modules by name and ties each one to the EventSystem singleton. Registering
 * subscribes the module's events; unregistering one module, or all of them, removes it from every
 * event list before it leaves the registry.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataModuleManager : RegisterAble<string, DataModule>
{
    public DataModuleManager()
    {
    }

    public void registerDataModule(DataModule dataModule)
    {
        register(dataModule.getName(), dataModule);
        dataModule.subscribeEvents(Singleton<EventSystem>.getSingleton());
    }

    public void unregisterDataModule(DataModule dataModule)
    {
        Singleton<EventSystem>.getSingleton().unregisterByEventObserver(dataModule);
        unregister(dataModule.getName());
    }

    public T getDataModule<T>(string name)
    {
        // The cast goes through object, so T needs no relation to DataModule; a T that the module
        // is not throws InvalidCastException.
        return (T)(object)getByKey(name);
    }


    public override void unregisterAll()
    {
        Dictionary<string, DataModule>.KeyCollection keyColl = getAllKeys();
        foreach (string strKey in keyColl)
        {
            DataModule dataModule = getDataModule<DataModule>(strKey);
            Singleton<EventSystem>.getSingleton().unregisterByEventObserver(dataModule);
        }

        base.unregisterAll(); 
    }
}
