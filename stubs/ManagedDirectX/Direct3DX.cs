// Stand-in for Managed DirectX 1.1 Direct3DX: the game only imports the namespace
// (using Microsoft.DirectX.Direct3DX in LOA/WorldMap.cs), so one placeholder type makes it exist.
namespace Microsoft.DirectX.Direct3DX
{
    internal static class Direct3DXPlaceholder
    {
    }
}
