// Stand-in for the BayatGames.Windy package: four scripts import the namespace and call nothing in
// it. A namespace reaches another assembly only through a type, hence the empty one.
namespace BayatGames.Windy
{
	internal static class Namespace
	{
	}
}
