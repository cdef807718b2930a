/*
 * Declares an empty class whose only member is a public parameterless constructor.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class CPlayerStorageCfg
	{
		public CPlayerStorageCfg ()
		{
		}
	}
}
