/*
 * Upgrade display names held as static string fields. These are fields, not constants, so they can
 * be reassigned at runtime.
 */
using UnityEngine;

namespace SydaTia.Game
{
	public class UpgradeKey
	{
		public UpgradeKey ()
		{
		}

		public static string SuperMode = "Super Mode";
		public static string Booster = "Booster";

		public static string Num = "Num";

		public static string Power = "Power";

		public static string ShootSpeed = "Shoot Speed";

		public static string AutoShoot = "Auto Shoot";
			
	}
}
