// Stand-in for DOTween's enums (DG.Tweening); DOTween is not available here. Types named only by typeof have no values.
namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad, InOutSine, InOutCubic }

    public enum LoopType { Restart, Yoyo }

    public enum PathType { Linear, CatmullRom }

    public enum PathMode { Full3D }

    public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8, W = 16 }

    public enum AutoPlay { }

    public enum LogBehaviour { }

    public enum RotateMode { }

    public enum ScrambleMode { }

    public enum TweenType { }

    public enum UpdateType { }
}

namespace DG.Tweening.Core
{
    public enum DOTweenAnimationType { Text }
}
