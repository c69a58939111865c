/*
 * Serializable copy of a Unity Vector3 as plain X, Y and Z floats. The two static methods convert
 * each way, component by component.
 */
using System;

namespace Velnotia.SaveStateSystem.Dto
{
    [Serializable]
    public struct Vector3Dto
    {

        public float X;
        public float Y;
        public float Z;

        public static Vector3Dto ParseToVector3Dto(UnityEngine.Vector3 vector)
        {
            return new Vector3Dto { X = vector.x, Y = vector.y, Z = vector.z };
        }

        public static UnityEngine.Vector3 ParseToVector3(Vector3Dto vector)
        {
            return new UnityEngine.Vector3(vector.X, vector.Y, vector.Z);
        }
    }
}
