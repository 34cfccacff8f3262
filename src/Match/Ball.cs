/*
 * Declares an empty Ball class with no state and only a parameterless constructor.
 */
using UnityEngine;

namespace Match
{
	public class Ball
	{
		public Ball() {}
	}
}
