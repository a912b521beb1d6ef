/*
 * Implemented by walls that push an overlapping Verlet point back out.
 */
namespace StarifficEditorGame
{
    public interface Collidable
    {
        void resolveCollision(Verlet v);
    }
}
