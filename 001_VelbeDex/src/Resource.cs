/*
 * Exposes the Android resource constants under the VelbeDex namespace through inheritance.
 */
using _Microsoft.Android.Resource.Designer;

namespace VelbeDex
{
	public class Resource : ResourceConstant
	{

	}
}
