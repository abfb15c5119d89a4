// Stand-in for the Spine runtime: BattleAction only names the namespaces Spine and Spine.Unity.
// A namespace with no type does not reach the compiled library, so each holds an empty class.
namespace Spine
{
    internal class Empty
    {
    }
}

namespace Spine.Unity
{
    internal class Empty
    {
    }
}
