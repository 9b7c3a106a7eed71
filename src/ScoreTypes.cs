/*
 * Score helpers: a weighted score and bonus that both start at zero, and a generic minimum/maximum
 * pair.
 */
using System;
using UnityEngine;

public class WeightedScoreAndBonus {
	public float weightedScore;
	public float bonus;
	public WeightedScoreAndBonus() {
		weightedScore = 0.0f;
		bonus = 0.0f;
	}
}

public class Range<T> {
	public T minimum;
	public T maximum;
	
	public Range() {
	}
}
