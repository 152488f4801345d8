/*
 * Supplies fb as an IOSFacebook component from FBComponentFactory, using IfNotExist.AddNew.
 */
using UnityEngine;
using Facebook;


namespace Facebook
{
	public class IOSFacebookLoader : FB.CompiledFacebookLoader
	{
		protected override IFacebook fb
		{
			get
			{
				return FBComponentFactory.
					GetComponent<IOSFacebook>(IfNotExist.AddNew);
			}
		}
	}
}
