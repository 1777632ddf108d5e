// Stand-in for the Huawei VR SDK's HVRCORE.IController, written from the calls of VRInput.cs.
using UnityEngine;

namespace HVRCORE
{
    public interface IController
    {
        ControllerStatus GetControllerStatus();

        bool IsAvailable();

        bool IsButtonDown(ButtonType button);

        bool IsButtonUp(ButtonType button);

        bool IsTouchpadSwipeUp();

        bool IsTouchpadSwipeDown();

        bool IsTouchpadSwipeLeft();

        bool IsTouchpadSwipeRight();

        bool IsTouchpadTouchDown();

        bool IsTouchpadTouchUp();

        void GetTouchpadTouchPos(ref Vector2 position);

        void GetPosture(ref Posture posture);

        void ResetCenter();
    }
}
