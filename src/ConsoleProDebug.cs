using UnityEngine;

public static class ConsoleProDebug
{
	public static void Clear()
	{
	}

	public static void LogToFilter(string inLog, string inFilterName)
	{
#if !CP_API_DISABLE
		Debug.Log(inLog + "\n" + "CPAPI:{\"cmd\":\"Filter\" \"name\":\"" + inFilterName + "\"}");
#endif
	}

	public static void Watch(string inName, string inValue)
	{
#if !CP_API_DISABLE
		Debug.Log(inName + " : " + inValue + "\n" + "CPAPI:{\"cmd\":\"Watch\" \"name\":\"" + inName + "\"}");
#endif
	}
}
