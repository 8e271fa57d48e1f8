// Stand-in for Small Basic's runtime library, Microsoft.SmallBasic.Library, which no package registry serves.
using System.Globalization;

namespace Microsoft.SmallBasic.Library
{
	// A Small Basic value, held as text; numbers compute in decimal.
	public struct Primitive
	{
		private string text;

		public static implicit operator Primitive(string text) => new Primitive { text = text };
		public static implicit operator Primitive(decimal number) => number.ToString(CultureInfo.InvariantCulture);
		public static implicit operator Primitive(double number) => (decimal)number;

		/// <summary>
		/// Text that is not a number makes decimal.Parse throw in this stub, unlike Small Basic,
		/// which reads such text as 0.
		/// </summary>
		internal decimal Number => decimal.Parse(text, CultureInfo.InvariantCulture);

		/// <summary>
		/// Here + always adds numbers, whereas Small Basic's own + joins the two values as text
		/// when either is not a number.
		/// </summary>
		public static Primitive operator +(Primitive a, Primitive b) => a.Number + b.Number;
		public static Primitive operator -(Primitive a, Primitive b) => a.Number - b.Number;
		public static Primitive operator *(Primitive a, Primitive b) => a.Number * b.Number;
		public static Primitive operator /(Primitive a, Primitive b) => a.Number / b.Number;
		public static Primitive operator <(Primitive a, Primitive b) => Truth(a.Number < b.Number);
		public static Primitive operator >(Primitive a, Primitive b) => Truth(a.Number > b.Number);
		public static Primitive operator <=(Primitive a, Primitive b) => Truth(a.Number <= b.Number);
		public static Primitive operator >=(Primitive a, Primitive b) => Truth(a.Number >= b.Number);

		public static Primitive op_And(Primitive a, Primitive b) => Truth(ConvertToBoolean(a) && ConvertToBoolean(b));
		public static Primitive op_Or(Primitive a, Primitive b) => Truth(ConvertToBoolean(a) || ConvertToBoolean(b));

		public static bool ConvertToBoolean(Primitive value) => value.text == "True";

		private static Primitive Truth(bool value) => value ? "True" : "False";

		public override string ToString() => text;
	}

	public static class Program
	{
		public static void Delay(Primitive milliseconds) => System.Threading.Thread.Sleep((int)milliseconds.Number);
	}

	public static class TextWindow
	{
		// The text window shows only once a program writes to it, and this one never does.
		public static void PauseIfVisible()
		{
		}
	}

	namespace Internal
	{
		public static class SmallBasicApplication
		{
			public static void BeginProgram()
			{
			}

			public static void EndProgram()
			{
			}
		}
	}
}
