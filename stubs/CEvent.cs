// Stand-in for UnionAssets.FLE.CEvent, which the scripts only name as a type.
namespace UnionAssets.FLE
{
	public class CEvent { }
}
