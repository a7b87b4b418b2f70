/*
 * Holds an enemy's Spine animation names and returns random picks: a death animation from the list
 * matching the type of the attack that hit it, or a random attack entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class EnemyAnimationData : MonoBehaviour {
	[Header ("Animations")]
	[SpineAnimation]
	public string AniRunName;

	[SpineAnimation]
	[SerializeField]
	List<string> DeadDownAnis;

	[SpineAnimation]
	[SerializeField]
	List<string> DeadUpAnis;

	[SpineAnimation]
	[SerializeField]
	List<string> DeadSideAnis;

	[SerializeField]List<EnemyAttackInfo> AttackAniInfos;


	public string GetDeadAnimation (StickAttackInfo info) {
		switch (info.attackType) {
		case AttackType.Down:
			return this.GetRandomAnimation (DeadDownAnis);
		case AttackType.Up: 
			return this.GetRandomAnimation (DeadUpAnis);
		case AttackType.Side: 
			return this.GetRandomAnimation (DeadSideAnis);
		default :
			// Any attack type other than Down, Up or Side throws instead of returning a name.
			throw new Exception ("Not found attack with type: " + info.attackType);
		}
	}

	public EnemyAttackInfo GetAttackInfo () {
		int index = UnityEngine.Random.Range (0, AttackAniInfos.Count);
		return AttackAniInfos[index];
	}

	string GetRandomAnimation (List<string> animations ) {
		// The int Range excludes its upper bound, so every entry can be picked; an empty list
		// makes the indexing throw.
		int idx = UnityEngine.Random.Range (0, animations.Count);
		return animations [idx];
	}

}

[System.Serializable]
public class EnemyAttackInfo  {
	[SpineAnimation]
	public string animationName;
	public AttackType attackType;
}
