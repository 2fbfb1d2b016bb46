/*
 * Delegate types for event callbacks, with or without a CEvent argument.
 */
namespace UnionAssets.FLE
{
	public delegate void DataEventHandlerFunction(CEvent e);
	public delegate void EventHandlerFunction();
}
