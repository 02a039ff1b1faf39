/*
 * Declares delegate signatures for events and callbacks; half take a sender plus event arguments,
 * while the rest pass drawing surfaces, tooth data, patient strings or nothing.
 */
#region Using

using System;
using System.Drawing;

#endregion

namespace GarreRen.AllaRa
{
	public delegate void PhoneticChangedEventHandler(object sender, ExtendedTextBoxEventArgs e);

	public delegate void ProgressChangedEventHandler(object sender, ProgressEventArgs pea);

	/// <summary>
	/// With several handlers combined, invoking this returns only the last handler's DateTime.
	/// </summary>
	public delegate DateTime QueryDateEventHandler();

	public delegate void SelectionMovedEventHandler(object sender, EventArgs e);

	public delegate void ShowCommentPaneEventHandler(object sender, ShowCommentPaneEventArgs e);

	public delegate void ToothInformationRenderEventHandler(Graphics g, RectangleF rectF, ToothSite tooth);

	public delegate void ToothSelectEventHandler(ToothCollection teeth);

	public delegate void UpdatePatientManagerEvnetHander(string strPatientName, string strAge, string strInsuranceType);
}
