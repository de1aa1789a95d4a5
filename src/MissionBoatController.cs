/*
 * Drives a mission boat by tweening the motor speed of its wheel joints and the horizontal offset
 * of the following camera. SetSpeed is the single entry point: it kills earlier tweens before
 * starting new ones. It also toggles the wave motion and switches the alarm light and its sound
 * loops. Touch input switches between fast and slow.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class MissionBoatController : MonoBehaviour
{
	public enum Speed
	{
		None,
		Slow,
		Fast,
		Zero
	}

	private const float CHANGE_CAMERA_OFFSET_DURATION = 3f;

	private const float CHANGE_SPEED_DURATION = 1.5f;

	public WheelJoint2D[] wheelJoints;

	public ObjectFollower objectFollower;

	public WaveMover waveMover;

	public ParticleSystem[] waterParticles;

	public SkeletonAnimation driverSkeletonAnimation;

	public SkeletonAnimation alarmLightSkeletonAnimation;

	public string baseSkinId;

	public GameObject touchTrigger;

	/// <summary>
	/// Motor speeds are negative; fast has the larger magnitude.
	/// </summary>
	public float slowSpeed = -400f;

	public float fastSpeed = -800f;

	public float cameraOffsetSlow = 8f;

	public float cameraOffsetFast = 3f;

	public float cameraOffsetZero = 10f;

	private Tween _cameraOffsetTween;

	private Tween _speedTween;

	/// <summary>
	/// Enables or disables the touch trigger object that feeds OnTouch and OnTouchReleased.
	/// </summary>
	public bool acceptingTouchInput
	{
		set
		{
			touchTrigger.SetActive(value);
		}
	}

	private void Awake()
	{
		// Speed.None falls through to the slow camera offset.
		objectFollower.offset.x = GetCameraOffsetX(Speed.None);
		acceptingTouchInput = true;
		waveMover.enabled = false;
	}

	public void OnArrivedAtMissionLocation()
	{
		for (int i = 0; i < waterParticles.Length; i++)
		{
			waterParticles[i].Stop();
		}
	}

	public void SetSkin(CharacterSkinData skinData)
	{
		SpineSkineUtils.SetDriverSkin(driverSkeletonAnimation, skinData, baseSkinId);
		driverSkeletonAnimation.skeleton.flipX = true;
	}

	public void OnTouch()
	{
		SetSpeed(Speed.Fast);
	}

	public void OnTouchReleased()
	{
		SetSpeed(Speed.Slow);
	}

	/// <summary>
	/// When stopping, the ramp time grows with the square of fastSpeed over the current speed. For
	/// example, from -400 with fastSpeed -800 the factor is 2, giving 1.5 × 4 = 6 s, while from
	/// -800 it stays 1.5 s. A motor already at 0 skips the scaling, avoiding division by zero. Only
	/// joint 0 is read as the tween's starting value.
	/// </summary>
	public void SetSpeed(Speed speed)
	{
		float speedValue = GetSpeedValue(speed);
		if (_speedTween != null)
		{
			_speedTween.Kill();
		}
		float speedChangeTime = CHANGE_SPEED_DURATION;
		if (speed == Speed.Zero && wheelJoints[0].motor.motorSpeed != 0f)
		{
			float factor = fastSpeed / wheelJoints[0].motor.motorSpeed;
			speedChangeTime *= factor * factor;
		}
		_speedTween = DOTween.To(() => wheelJoints[0].motor.motorSpeed, delegate(float x)
		{
			SetMotorSpeed(x);
		}, speedValue, speedChangeTime).SetEase(Ease.Linear);
		if (_cameraOffsetTween != null)
		{
			_cameraOffsetTween.Kill();
		}
		float cameraOffsetX = GetCameraOffsetX(speed);
		_cameraOffsetTween = DOTween.To(() => objectFollower.offset.x, delegate(float x)
		{
			objectFollower.offset.x = x;
		}, cameraOffsetX, CHANGE_CAMERA_OFFSET_DURATION).SetEase(Ease.Linear);
		// Wave motion runs only while the boat is stopped.
		waveMover.enabled = speed == Speed.Zero;
		string animationName = "off";
		if (speed == Speed.Fast)
		{
			animationName = "on";
			Singleton.Get<AudioService>().PlayLoop(GetAlarmAudioId());
			Singleton.Get<AudioService>().PlayLoop(AudioId.BoatDriveFast);
		}
		else
		{
			Singleton.Get<AudioService>().StopLoop(GetAlarmAudioId());
			Singleton.Get<AudioService>().StopLoop(AudioId.BoatDriveFast);
		}
		alarmLightSkeletonAnimation.state.SetAnimation(0, animationName, true);
	}

	/// <summary>
	/// The alarm sound depends on whether the current language uses the European or the US sound.
	/// </summary>
	private AudioId GetAlarmAudioId()
	{
		return AudioIdHelper.UseEuropeanSound(Language.Instance().currentLanguage) ? AudioId.Missions_Boat_EUAlarm : AudioId.Missions_Boat_USAlarm;
	}

	/// <summary>
	/// JointMotor2D is a struct, so each motor is copied, changed and assigned back; changing the
	/// copy alone would not reach the joint.
	/// </summary>
	private void SetMotorSpeed(float speedValue)
	{
		foreach (WheelJoint2D wheelJoint2D in wheelJoints)
		{
			JointMotor2D motor = wheelJoint2D.motor;
			motor.motorSpeed = speedValue;
			wheelJoint2D.motor = motor;
		}
	}

	/// <summary>
	/// None and Zero both give 0.
	/// </summary>
	private float GetSpeedValue(Speed speed)
	{
		switch (speed)
		{
		default:
			return 0f;
		case Speed.Slow:
			return slowSpeed;
		case Speed.Fast:
			return fastSpeed;
		}
	}

	/// <summary>
	/// None and Slow both use the slow offset.
	/// </summary>
	private float GetCameraOffsetX(Speed speed)
	{
		switch (speed)
		{
		default:
			return cameraOffsetSlow;
		case Speed.Fast:
			return cameraOffsetFast;
		case Speed.Zero:
			return cameraOffsetZero;
		}
	}
}
