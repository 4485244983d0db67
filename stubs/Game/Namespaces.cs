// Stand-ins for DG.Tweening and UnityEngine.Audio: the scripts import them but use nothing of
// them, so each is a bare namespace, compiled with the game (an empty namespace is seen only in
// its own assembly).
namespace DG.Tweening { }
namespace UnityEngine.Audio { }
