// Stand-in for Unity's in-app purchasing namespaces, not the SDK: empty, as AdsController's usings
// need. Nothing in the game buys anything.
namespace UnityEngine.Purchasing
{
}

namespace UnityEngine.Purchasing.Security
{
}
