/*
 * Constant channel identifier strings, each one equal to its own field name.
 */
using UnityEngine;

public class SdkChannelId
{
	public const string C_GP_AND = "C_GP_AND";

	public const string C_GP_LD_AND = "C_GP_LD_AND";

	public const string C_DEV_AND = "C_DEV_AND";

	public const string C_DEV_IOS = "C_DEV_IOS";

	public const string C_360_AND = "C_360_AND";
}
