/*
 * Declares one method that gives the radius for drawing a circle gizmo.
 */
namespace Tools.GizmosDrawing
{
    public interface IDrawableCircleGizmo
    {
        public float GetRadius();
    }
}
