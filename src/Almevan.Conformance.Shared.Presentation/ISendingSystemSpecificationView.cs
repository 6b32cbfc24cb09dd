/*
 * Dialog contract for picking a sending system type, with two specification texts and their
 * descriptions. Ok_Clicked uses a dedicated event argument type, unlike Cancel_Clicked.
 */
using Almevan.Shared.HL7;
using Almevan.Shared.UI.Presentation;
using System;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface ISendingSystemSpecificationView : IBaseView
	{
		ComparisonSendingSystemType SendingSystemType { get; set; }
		string SendingSystemSpecification1Text { get; set; }
		string SendingSystemSpecification2Text { get; set; }
		string SendingSystemSpecification1Description { get; set; }
		string SendingSystemSpecification2Description { get; set; }
		bool NavigationVisible { get; set; }

		event EventHandler<ComparisonSendingSystemTypeChangedEventArgs> Ok_Clicked ;
		event EventHandler<EventArgs> Cancel_Clicked;
	}
}
