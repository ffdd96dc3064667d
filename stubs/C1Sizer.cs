// Stand-in for ComponentOne's C1SizerLight (C1.Win.C1Sizer), which no package serves: the class of the form's field.
using System.ComponentModel;

namespace C1.Win.C1Sizer
{
	public class C1SizerLight : Component
	{
		public C1SizerLight(IContainer container)
		{
			container.Add(this);
		}
	}
}
