/*
 * Holds where a shot was fired and, optionally, which entity fired it.
 */
using UnityEngine;

namespace UltimateSurvival
{
	public class Gunshot
	{
		public Gunshot(Vector3 position, EntityEventHandler entityThatShot = null)
		{
			Position = position;
			EntityThatShot = entityThatShot;
		}

		public Vector3 Position { get; private set; }
		public EntityEventHandler EntityThatShot { get; private set; }
	}
}
