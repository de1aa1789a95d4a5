using System;
using DG.Tweening;
using DorteTro.Shared;
using UnityEngine;

public class TruckController : MonoBehaviour {

  public WheelJoint2D[] wheelJoints;
  public ObjectFollower objectFollower;
  public TruckSpineController spineController;
  public float slowSpeed = 300;
  public float fastSpeed = 500;
  public float cameraOffsetSlow = -5;
  public float cameraOffsetZero = -8;

  // weird dependancy, have to activate trigger just from here
  public GameObject touchTrigger;
  public bool acceptingTouchInput {
    set { touchTrigger.SetActive(value); }
  }

  // must use these since animation depends on it
  public enum Speed {
    None = 0,
    Slow = 1,
    Fast = 2,
    Zero = 3,
  }

  public GameObject fixedLadder;
  public GameObject movableLadder;
  public GameObject truck;

  // tweens used for smooth speed and camera offset change
  // cancel tween if user rapidly switches beteween acceleration and stopping
  private Tween _speedTween;
  private Tween _cameraOffsetTween;

  private const float CHANGE_CAMERA_OFFSET_DURATION = 3;
  private const float CHANGE_SPEED_DURATION = 1.5f;

  private void Awake() {
    objectFollower.offset.x = GetCameraOffsetX(Speed.None);

    acceptingTouchInput = true;
  }

  public void SetSkin(CharacterSkinData skinData) {
    spineController.SetSkin(skinData);
  }

  public void OnTouch() {
    SetSpeed(Speed.Fast);
  }

  public void OnTouchReleased() {
    SetSpeed(Speed.Slow);
  }

  /// Activates speed, smootly changing speed and camera to reach target speed and offset gradually
  public void SetSpeed(Speed speed) {
    float targetMotorSpeed = GetSpeedValue(speed);
    // kill tweens since we may want to cancel them at any time
    if (_speedTween != null) {
      _speedTween.Kill();
    }

    float speedChangeTime = CHANGE_SPEED_DURATION;
    if (speed == Speed.Zero && wheelJoints[0].motor.motorSpeed != 0f) {
      // trucks comes to full-stop progressively faster dependant on speed, we don't want the camera to lag because of this
      float factor = fastSpeed / wheelJoints[0].motor.motorSpeed;
      speedChangeTime *= factor * factor;
    }

    // set tween to increment speed smoothly
    _speedTween = DOTween.To(() => wheelJoints[0].motor.motorSpeed, x => SetMotorSpeed(x), targetMotorSpeed, speedChangeTime).SetEase(Ease.Linear);

    // kill tweens since we may want to cancel them at any time
    if (_cameraOffsetTween != null) {
      _cameraOffsetTween.Kill();
    }

    float targetOffset = GetCameraOffsetX(speed);

    // keep the transition between speed and slow constant using a fixed duration for the Camera offset Tween
    // set tween to increment speed smoothly
    _cameraOffsetTween = DOTween.To(() => objectFollower.offset.x, x => objectFollower.offset.x = x, targetOffset, CHANGE_CAMERA_OFFSET_DURATION).SetEase(Ease.Linear);

    if (speed == Speed.Zero) {
      spineController.SetState(TruckSpineController.State.StopHard);

      Singleton.Get<AudioService>().StopLoop(GetAlarmAudioId());
    } else if (speed == Speed.Fast) {
      spineController.SetState(TruckSpineController.State.DriveFast);

      Singleton.Get<AudioService>().PlayEffect(AudioId.TruckAccelerate);
      Singleton.Get<AudioService>().PlayLoop(GetAlarmAudioId());
    } else {
      spineController.SetState(TruckSpineController.State.DriveNormal);

      Singleton.Get<AudioService>().StopLoop(GetAlarmAudioId());
    }
  }

  private AudioId GetAlarmAudioId() {
    return AudioIdHelper.UseEuropeanSound(Language.Instance().currentLanguage) ? AudioId.TruckReverseAlarmEU : AudioId.TruckReverseAlarmUS;
  }

  /// updates all wheel motors
  private void SetMotorSpeed(float speedValue) {
    foreach (WheelJoint2D wheelJoint in wheelJoints) {
      JointMotor2D motor = wheelJoint.motor;
      motor.motorSpeed = speedValue;
      wheelJoint.motor = motor;
    }
  }

  /// Gets the speed value for the given speed type
  private float GetSpeedValue(Speed speed) {
    switch (speed) {
      case Speed.Slow: {
        return slowSpeed;
      }
      case Speed.Fast: {
        return fastSpeed;
      }
      default: {
        return 0;
      }
    }
  }

  private float GetCameraOffsetX(Speed speed) {
    switch (speed) {
      case Speed.Fast: {
        return 0;
      }
      case Speed.Zero: {
        return cameraOffsetZero;
      }
      case Speed.None: case Speed.Slow: default: {
        return cameraOffsetSlow;
      }
    }
  }

  /// Plays hop off-animation with only the silhouette of the boss character in the back
  public void HoppOffBoss() {
    spineController.SetState(TruckSpineController.State.HopOffBoss);
  }

  /// Plays hop off-animation
  public void HoppOff() {
    spineController.SetState(TruckSpineController.State.HopOff);
  }

  /// Plays wait animation with driver
  public void IdleWithDriver() {
    spineController.SetState(TruckSpineController.State.WaitDriver);
  }

  public void MoveLadder(Action onLadderFinished) {
    // initializing does not play well with tweens
    this.fixedLadder.GetComponent<Rigidbody2D>().isKinematic = true;
    this.truck.GetComponent<Rigidbody2D>().isKinematic = true;
    this.truck.GetComponent<SpringJoint2D>().enabled = false;

    Sequence seq = DOTween.Sequence();
    float angle = -10.0f;
    float extension = -1f;
    // move ladder down first
    seq.Append(fixedLadder.transform.DOLocalRotate(new Vector3(0, 0, angle), 1f).SetEase(Ease.Linear));
    seq.Append(movableLadder.transform.DOLocalMoveX(extension, 1f).SetEase(Ease.Linear));
    // callback to continue logic when finished
    seq.AppendCallback(() => { onLadderFinished(); });

  }

  public void SetLadder(float rotation, float extension) {
    this.fixedLadder.GetComponent<Rigidbody2D>().isKinematic = true;
    this.truck.GetComponent<Rigidbody2D>().isKinematic = true;
    this.truck.GetComponent<SpringJoint2D>().enabled = false;

    Vector3 fixedLadderNextEuler = this.fixedLadder.transform.eulerAngles;
    fixedLadderNextEuler.z = rotation;
    this.fixedLadder.transform.eulerAngles = fixedLadderNextEuler;

    Vector3 movableLadderNextLocalPosition = movableLadder.transform.localPosition;
    movableLadderNextLocalPosition.x = extension;
    movableLadder.transform.localPosition = movableLadderNextLocalPosition;
  }
}
