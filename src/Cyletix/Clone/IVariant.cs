/*
 * Lets a type produce a variant of itself for CloneVariantUtils.
 */
namespace Cyletix.Clone
{
	public interface IVariant<out T> { T Variant(); }
}
