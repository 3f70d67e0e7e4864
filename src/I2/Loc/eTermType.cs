/*
 * Enumerates the kinds of value a term can hold, from text to generic objects.
 */
namespace I2.Loc
{
	public enum eTermType
	{
		Text,
		Font,
		Texture,
		AudioClip,
		GameObject,
		Sprite,
		Material,
		TK2dFont,
		TK2dCollection,
		TextMeshPFont,
		Object
	}
}
