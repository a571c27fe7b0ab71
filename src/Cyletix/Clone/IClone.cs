/*
 * Lets a type produce a copy of itself for CloneVariantUtils.
 */
namespace Cyletix.Clone
{
	public interface IClone<out T> { T Clone(); }
}
