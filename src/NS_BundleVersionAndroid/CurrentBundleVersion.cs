/*
 * Holds the installed build's version, which must be 'major.minor' text.
 */
using UnityEngine;

namespace NS_BundleVersionAndroid
{
namespace NS_API
{

public static class CurrentBundleVersion
{
	public readonly static string version = "1.9";
}

}
}
