// Stand-in for Managed DirectX 9 (Microsoft.DirectX): only the members that testDx2 calls.
using System;

namespace Microsoft.DirectX
{
    /// <summary>
    /// Thrown when a device can't be made.
    /// </summary>
    public class DirectXException : Exception
    {
    }
}
