namespace Jalbeno.DataTypes.Tools;

using Framework;
using Framework.Annotations;
using Framework.Tools;

[UsedImplicitly]
public class ActivityStatusEnumComparer: IEnumComparer
{
    public int Compare(KeyValuePair<Enum, string> x, KeyValuePair<Enum, string> y)
    {
		var fromX = x.Key.GetVal();
		var fromY = y.Key.GetVal();
		// For -1 against -2 this gives -1, so -1 sorts first.
		if (fromX < 0 && fromY < 0)
		{
			// Negatives get reversed.
			return -1 * fromX.CompareTo(fromY);
		}
		if (fromX < 0 && fromY >= 0 && fromY < 100)
		{
			// Negatives are sent back toward the end by any status from 0 to 99.
			return 1;
		}
		if (fromY < 0 && fromX >= 0 && fromX < 100)
		{
			// Negatives are sent back toward the end by any status from 0 to 99.
			return -1;
		}
		// Negatives meet 100 and above here by plain value, so the order runs 0 to 99, then -1,
		// -2, and so on, then 100 upward.
		return fromX.CompareTo(fromY);
    }
}
