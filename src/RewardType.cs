/*
 * Kinds of reward that can be granted, numbered in declaration order.
 */
using UnityEngine;
using UnityEngine.UI;

public enum RewardType
{
	Cash,
	Gold,
	Coins,

	Grenades,
	Health,
	OpenPanel,
	HackSystem,
	props,
	UnlockPins
}
