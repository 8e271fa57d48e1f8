/*
 * Drives motors B and C forward while sampling the sensors on ports 1 and 2 to learn each one's
 * lowest and highest reading, then averages the two midpoints into gray, the base motor power.
 * Eight passes then steer by a difference of readings until the scaled sensor values pass an exit
 * test, and each pass ends with a stop and a short move. sen1 and sen2 rescale readings using the
 * calibrated ranges, so they are only called after calibration.
 */
using Microsoft.SmallBasic.Library;

internal sealed class _SmallBasicProgram
{
	private static Primitive k;
	private static Primitive min1;
	private static Primitive max1;
	private static Primitive min2;
	private static Primitive max2;
	private static Primitive i;
	private static Primitive s1;
	private static Primitive s2;
	private static Primitive gray;
	private static Primitive u;

	internal static void _Main()
	{
		Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.BeginProgram();

		{
			// Minimums start at 100 and maximums at 0, so the first readings replace them.
			k = (Primitive)0.7;
			min1 = (Primitive)100.0;
			max1 = (Primitive)0.0;
			min2 = (Primitive)100.0;
			max2 = (Primitive)0.0;
			i = (Primitive)0.0;
			SmallBasicEV3Extension.Sensor.SetMode((Primitive)1.0, (Primitive)0.0);
			SmallBasicEV3Extension.Sensor.SetMode((Primitive)2.0, (Primitive)0.0);
			SmallBasicEV3Extension.Motor.Invert((Primitive)"C");

			// Calibration ends once the average of the two motor counts reaches 200.
			while (Primitive.ConvertToBoolean(((SmallBasicEV3Extension.Motor.GetCount((Primitive)"B") + SmallBasicEV3Extension.Motor.GetCount((Primitive)"c")) / (Primitive)2.0 < (Primitive)200.0)))
			{
				s1 = SmallBasicEV3Extension.Sensor.ReadPercent((Primitive)1.0);
				s2 = SmallBasicEV3Extension.Sensor.ReadPercent((Primitive)2.0);
				if (Primitive.ConvertToBoolean((s1 < min1)))
				{
					min1 = s1;
				}

				if (Primitive.ConvertToBoolean((s1 > max1)))
				{
					max1 = s1;
				}

				if (Primitive.ConvertToBoolean((s2 < min2)))
				{
					min2 = s2;
				}

				if (Primitive.ConvertToBoolean((s2 > max2)))
				{
					max2 = s2;
				}

				SmallBasicEV3Extension.Motor.StartSync((Primitive)"BC", (Primitive)30.0, (Primitive)30.0);
			}

			SmallBasicEV3Extension.Motor.Stop((Primitive)"BC", (Primitive)"true");
			// For example, ranges 10–90 and 20–80 give midpoints 50 and 50, so gray is 50.
			gray = (((max1 + min1) / (Primitive)2.0 + (max2 + min2) / (Primitive)2.0) / (Primitive)2.0);
			SmallBasicEV3Extension.LCD.Clear();
			SmallBasicEV3Extension.LCD.Text((Primitive)2.0, (Primitive)40.0, (Primitive)40.0, (Primitive)2.0, gray);
			Microsoft.SmallBasic.Library.Program.Delay((Primitive)50.0);
			i = (Primitive)0.0;

			while (Primitive.ConvertToBoolean((i <= (Primitive)7.0)))
			{
				sen1();
				sen2();
				// The loop exits when s1 ≤ 10 and s2 ≥ 80, when s1 ≥ 8 and s2 ≤ 10, or when both
				// are at most 10.
				while (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(Primitive.op_Or((s1 > (Primitive)10.0), (s2 < (Primitive)80.0)), Primitive.op_Or((s1 < (Primitive)8.0), (s2 > (Primitive)10.0))), Primitive.op_Or((s1 > (Primitive)10.0), (s2 > (Primitive)10.0)))))
				{
					sen1();
					sen2();
					u = (SmallBasicEV3Extension.Sensor.ReadPercent((Primitive)2.0) - SmallBasicEV3Extension.Sensor.ReadPercent((Primitive)3.0));
					// With u = 6 and k = 0.7, B gets gray − 4.2 and C gets gray + 4.2.
					SmallBasicEV3Extension.Motor.StartPower((Primitive)"B", (gray - (u * k)));
					SmallBasicEV3Extension.Motor.StartPower((Primitive)"C", (gray + (u * k)));
				}

				SmallBasicEV3Extension.Motor.Stop((Primitive)"BC", (Primitive)"true");
				SmallBasicEV3Extension.Motor.Move((Primitive)"BC", (Primitive)20.0, (Primitive)60.0, (Primitive)"true");
				i = (i + (Primitive)1.0);
			}

			Microsoft.SmallBasic.Library.TextWindow.PauseIfVisible();
		}

		Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.EndProgram();
	}

	internal static void sen1()
	{
		// Maps the raw reading onto 0–100 of the calibrated range, so raw 55 with range 10–90
		// gives 100·45/80 = 56.25.
		s1 = ((Primitive)100.0 * (SmallBasicEV3Extension.Sensor.ReadPercent((Primitive)1.0) - min1) / (max1 - min1));
	}

	internal static void sen2()
	{
		s2 = ((Primitive)100.0 * (SmallBasicEV3Extension.Sensor.ReadPercent((Primitive)2.0) - min2) / (max2 - min2));
	}
}
