// Stand-in for the tweening package: the namespace alone, which MainMenuManager names in a `using`.
namespace DG.Tweening { }
