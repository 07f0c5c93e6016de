/*
 * Checks that DirectionManager.Get2DDirection turns the offset between two points into one of
 * eight directions or none, taking the probe point first and the fixed start (100, 100) second.
 */
using UnityEngine;
using utils.Direction;
using Xunit;

public class DirectionTests
{
	[Fact]
	public void GestureGivesTheEightDirectionsAndNone()
	{
		Vector2 vFrom = new Vector2(100, 100);
		// An offset of (20, 5) lies mostly along x, so it gives a straight move, not a diagonal.
		Assert.Equal(EDirection.eDirection_Right, DirectionManager.Get2DDirection(new Vector2(120, 105), vFrom));
		Assert.Equal(EDirection.eDirection_Left, DirectionManager.Get2DDirection(new Vector2(80, 95), vFrom));
		// An offset of +40 in y gives Up, so y grows upward here.
		Assert.Equal(EDirection.eDirection_Up, DirectionManager.Get2DDirection(new Vector2(103, 140), vFrom));
		Assert.Equal(EDirection.eDirection_Down, DirectionManager.Get2DDirection(new Vector2(97, 60), vFrom));
		// Equal offsets such as (10, 10) give a diagonal, and their signs pick the quadrant.
		Assert.Equal(EDirection.eDirection_UpRight, DirectionManager.Get2DDirection(new Vector2(110, 110), vFrom));
		Assert.Equal(EDirection.eDirection_UpLeft, DirectionManager.Get2DDirection(new Vector2(90, 110), vFrom));
		Assert.Equal(EDirection.eDirection_DownRight, DirectionManager.Get2DDirection(new Vector2(110, 90), vFrom));
		Assert.Equal(EDirection.eDirection_DownLeft, DirectionManager.Get2DDirection(new Vector2(90, 90), vFrom));
		// under the threshold on both axes, or far off both axes
		Assert.Equal(EDirection.eDirection_None, DirectionManager.Get2DDirection(new Vector2(102, 102), vFrom));
		Assert.Equal(EDirection.eDirection_None, DirectionManager.Get2DDirection(new Vector2(150, 150), vFrom));
	}
}
