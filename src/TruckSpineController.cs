/*
 * Maps truck states to Spine animation names, all played on a single track so each call replaces
 * what is playing. Driving states loop, while hop, stop, stand and wait states play once. SetSkin
 * reinitializes the skeleton before applying the skin data.
 */
using Spine.Unity;
using UnityEngine;

public class TruckSpineController : MonoBehaviour {

  public enum State {
    None,
    DriveWithWheels,
    DriveNormal,
    DriveFast,
    IdleOpen,
    HopIn,
    HopInBig,
    StopHard,
    HopOff,
    HopOffBoss,
    StandDriver,
    WaitDriver
  }

  public SkeletonAnimation skeletonAnimation;

  private const int SPINE_DEFAULT_TRACK = 0;

  public void SetSkin(CharacterSkinData skinData) {
    // Passing true forces the skeleton to rebuild, so the skin is applied to a fresh state.
    skeletonAnimation.Initialize(true);
    SpineSkineUtils.SetTruckSkin(skeletonAnimation, skinData);
  }

  public void SetState(State newState) {
    // None has no case, so passing it leaves the current animation running.
    switch (newState) {
      // driving animations
      case State.DriveWithWheels: {
        SetAnimation("drive-driver", true);
        break;
      }
      case State.DriveNormal: {
        SetAnimation("drive-regular", true);
        break;
      }
      case State.DriveFast: {
        SetAnimation("drive-fast", true);
        break;
      }

      // hop in animations
      case State.IdleOpen: {
        SetAnimation("stand-open", false);
        break;
      }
      case State.HopIn: {
        SetAnimation("hop-in", false);
        break;
      }
      case State.HopInBig: {
        SetAnimation("hop-in-driver", false);
        break;
      }

      // stopping animation
      case State.StopHard: {
        SetAnimation("stop-hard", false);
        break;
      }

      // hop off animation
      case State.HopOff: {
        SetAnimation("hop-off", false);
        break;
      }

      case State.HopOffBoss: {
        SetAnimation("hop-off-boss", false);
        break;
      }

      // idle stand animation
      case State.StandDriver: {
        SetAnimation("stand-driver", false);
        break;
      }

      case State.WaitDriver: {
        SetAnimation("wait-driver", false);
        break;
      }
    }
  }

  // shorthand to set animation
  private void SetAnimation(string id, bool loop) {
    // Looping clips repeat until another state replaces them; non-looping clips play once.
    skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, id, loop);
  }

  /// shorthand to queue animation after the current one
  private void AddAnimation(string id, bool loop, float delay = 0) {
    // queue animation on default track
    skeletonAnimation.state.AddAnimation(SPINE_DEFAULT_TRACK, id, loop, delay);
  }
}
