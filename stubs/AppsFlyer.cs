// Stand-in for the AppsFlyer Unity plug-in (AppsFlyer): each call is printed.
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Attribution tracking; the stand-in prints each call with its arguments.
/// </summary>
public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
        Print("setAppsFlyerKey", key);
    }

    public static void setAppID(string appId)
    {
        Print("setAppID", appId);
    }

    public static void init(string key, string callbackObject)
    {
        Print("init", key, callbackObject);
    }

    public static void updateServerUninstallToken(string token)
    {
        Print("updateServerUninstallToken", token);
    }

    public static void validateReceipt(string productId, string purchaseData, string signature, string price, string currency, Dictionary<string, string> additionalParameters)
    {
        Print("validateReceipt", productId, purchaseData, signature, price, currency, additionalParameters);
    }

    /// <summary>
    /// Prints "[appsflyer] method: args", with null for a missing argument.
    /// </summary>
    private static void Print(string method, params object[] args)
    {
        Console.WriteLine("[appsflyer] " + method + ": " + string.Join(", ", args.Select(arg => arg ?? "null")));
    }
}
