/*
 * Holds fixed integer amounts for a video reward and a character prize.
 */
using UnityEngine;

public class Prices 
{
	public const int VIDEO_REWARD = 15;
	public const int CHARACTER_PRIZE = 100;
}
