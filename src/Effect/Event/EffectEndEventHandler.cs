/*
 * Declares a void callback signature taking a sender object and EffectEndEventArgs.
 */
namespace Effect.Event
{
	public delegate void EffectEndEventHandler(object sender, EffectEndEventArgs e);
}
