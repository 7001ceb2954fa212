/*
 * Declares a shared delegate type for callbacks that take no arguments and return nothing.
 */
namespace GameBase
{
	public delegate void VoidNoParameters();
}
