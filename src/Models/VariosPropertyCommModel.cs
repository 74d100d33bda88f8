/*
 * Carries the user number, password and optional serial port name used to talk to a device.
 */
using PrinterService.Interfaces;

namespace PrinterService.Models
{
	internal class VariosPropertyCommModel : IVariosPropertyCommModel, IUserIdentification
	{
		public string CommPortName { get; set; }
		public string UserNumber { get; set; }
		public string UserPassword { get; set; }

		public VariosPropertyCommModel(string UserNumber, string UserPassword)
		{
			this.UserNumber = UserNumber;
			this.UserPassword = UserPassword;
		}
		public VariosPropertyCommModel(string UserNumber, string UserPassword, string CommPortName)
		{
			this.UserNumber = UserNumber;
			this.UserPassword = UserPassword;
			this.CommPortName = CommPortName;
		}

		/// <summary>
		/// A call with two arguments binds to the two-parameter overload below, so CommPortName
		/// stays null there. This overload is chosen only when a port name is passed, so the ""
		/// default never applies.
		/// </summary>
		public static VariosPropertyCommModel InitProp(string UserNumber, string UserPassword, string CommPortName = "")
																							=> new VariosPropertyCommModel(UserNumber, UserPassword, CommPortName);
		public static VariosPropertyCommModel InitProp(string UserNumber, string UserPassword)
																							=> new VariosPropertyCommModel(UserNumber, UserPassword);
	}
}
