using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// App reads this Guid for its single-instance mutex name.
[assembly: Guid("3f6b2a1e-8c4d-4e7a-9b25-6d0c1f4a7e93")]
[assembly: InternalsVisibleTo("V5Lite.Tests")]
