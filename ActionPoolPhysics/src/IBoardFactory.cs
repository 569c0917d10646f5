/*
 * Builds a Board; visible only inside this assembly.
 */
namespace ActionPoolPhysics {
    internal interface IBoardFactory {
        Board CreateBoard();
    }
}
