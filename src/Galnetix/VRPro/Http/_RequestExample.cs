/*
 * Minimal request subclass that seeds builder with a base address and returns it as is, with no
 * query string and no parameter dictionary.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

namespace Galnetix.VRPro.Http
{
	public class _RequestExample :_IHttpRequest
	{

		public _RequestExample()
		{
			builder = new StringBuilder ("http://ups.streaming.example");
		}


		public override string getUrl ()
		{
			return builder.ToString ();
		}

		public override Dictionary<string, string> getDic ()
		{
			return null;
		}
	}
}
