/*
 * Outcome of a rewarded video: completed, skipped or failed.
 */
using UnityEngine;

public enum RewardVideoResults
{
	Completed,
	Skipped,
	Failed
}
