/*
 * Puts a Spine skin on a skeleton. SetTruckSkin fixes the base id to "truck", while SetDriverSkin
 * takes it from the caller. Both go through SetSkin, which builds the id and looks it up in the
 * skeleton's data.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

/// Puts the skin of a uniform and region on a skeleton; skin ids are "<base>-<uniform>-<region>" in lower case.
public static class SpineSkineUtils
{
	public static void SetTruckSkin(SkeletonAnimation skeletonAnimation, CharacterSkinData skinData)
	{
		SetSkin(skeletonAnimation, "truck", skinData);
	}

	public static void SetDriverSkin(SkeletonAnimation skeletonAnimation, CharacterSkinData skinData, string baseSkinId)
	{
		SetSkin(skeletonAnimation, baseSkinId, skinData);
	}

	private static void SetSkin(SkeletonAnimation skeletonAnimation, string baseSkinId, CharacterSkinData skinData)
	{
		// For example, base "truck", uniform European and region "eu" give "truck-european-eu".
		string skinId = string.Format("{0}-{1}-{2}", baseSkinId, skinData.uniform, skinData.region).ToLowerInvariant();
		Skin skin = skeletonAnimation.skeleton.data.FindSkin(skinId);
		// A missing skin only logs a warning and leaves the current skin in place.
		if (skin == null)
		{
			Debug.LogWarningFormat("[SpineSkineUtils::SetSkin] No skin with id={0}", skinId);
			return;
		}
		Debug.LogFormat("[SpineSkineUtils::SetSkin] Activating skinId={0}", skinId);
		skeletonAnimation.skeleton.SetSkin(skin);
	}
}
