/*
 * Holds one process-wide static flag that stays true until code changes it.
 */
using UnityEngine;

public class StaticData
{
	public static bool showHelp = true;
}
