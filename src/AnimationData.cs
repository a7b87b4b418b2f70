/*
 * Asset holding one skin's ID, name, idle animation and its list of attack entries.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu (fileName = "animationData", menuName = "DevOne/animationData")]
public class AnimationData : ScriptableObject {
	public int ID;
	public string skinName;
	public string Idle;
	public List<StickAttackInfo> attackInfo;
}
