// Stand-in for the game engine's Physics (headless; see README).
namespace UnityEngine
{
	// There is no physics scene: rays hit nothing.
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Miss(out hitInfo); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { return Miss(out hitInfo); }

		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return new RaycastHit[0]; }

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) { return Miss(out hitInfo); }

		public static void IgnoreLayerCollision(int layer1, int layer2) { }

		static bool Miss(out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}
}
