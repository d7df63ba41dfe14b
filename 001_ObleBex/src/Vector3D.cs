public struct Vector3D
{
}
