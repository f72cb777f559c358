using UnityEngine;
using GS2;

public static class ConsoleProDebug
{
    public static void Clear()
    {
    }

    // This one will filter the output on a filter named inFilterName
    public static void LogToFilter(string inLog, string inFilterName)
    {
        // A CPAPI tag is added on its own line after the message, so a console that reads it can
        // route the entry.
        Debug.Log(inLog + "\nCPAPI:{\"cmd\":\"Filter\" \"name\":\"" + inFilterName + "\"}");
    }

    // This last method will print a watch line, you can update it by using the same name
    public static void Watch(string inName, string inValue)
    {
        Debug.Log(inName + " : " + inValue + "\nCPAPI:{\"cmd\":\"Watch\" \"name\":\"" + inName + "\"}");
    }
}
