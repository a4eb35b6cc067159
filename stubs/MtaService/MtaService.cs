// Stand-in for MtaService, an analytics SDK: it prints what it would record. See README.
using System;

public static class MtaService
{
    public static void SetDebugEnable(bool enable)
    {
        Console.WriteLine("MtaService: debug " + (enable ? "on" : "off"));
    }

    public static void SetInstallChannel(string channel)
    {
        Console.WriteLine("MtaService: install channel " + channel);
    }

    public static void StartStatServiceWithAppKey(string appKey)
    {
        Console.WriteLine("MtaService: start statistics with app key " + appKey);
    }
}
