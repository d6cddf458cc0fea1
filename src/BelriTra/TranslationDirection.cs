/*
 * Four movement directions with implicit values from zero in declaration order.
 */
namespace BelriTra
{
public enum TranslationDirection
{
	Forward,
	Back,
	Left,
	Right
}
}
