// Stand-in for the EV3 brick, a device, which SmallBasicEV3Extension (EV3Basic) drives: the sensors read
// standard input, and each command to the brick is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SmallBasic.Library;
using static System.Console;

namespace SmallBasicEV3Extension;

public static class Sensor
{
	// Line N of standard input holds the readings of sensor port N.
	private static readonly Queue<string>[] readings = In.ReadToEnd().Split('\n').Select(line => new Queue<string>(line.Split(' ', StringSplitOptions.RemoveEmptyEntries))).ToArray();

	public static void SetMode(Primitive port, Primitive mode) => WriteLine($"Sensor.SetMode {port} {mode}");

	// Each reading is one step of the brick's time.
	public static Primitive ReadPercent(Primitive port)
	{
		Motor.Step();
		Queue<string> line = readings.ElementAtOrDefault((int)port.Number - 1);
		return line?.Count > 0 ? line.Dequeue() : "0";
	}
}

public static class Motor
{
	// Speeds and counts of motors A to D.
	private static readonly decimal[] speeds = new decimal[4], counts = new decimal[4];

	// Port letters in either case.
	private static int[] Motors(Primitive ports) => ports.ToString().ToUpper().Select(letter => letter - 'A').ToArray();

	internal static void Step()
	{
		for (int motor = 0; motor < 4; motor++)
		{
			counts[motor] += speeds[motor];
		}
	}

	// Inverted commands and readings cancel out in a brick without wheels.
	public static void Invert(Primitive ports) => WriteLine($"Motor.Invert {ports}");

	public static Primitive GetCount(Primitive port) => counts[Motors(port)[0]];

	public static void StartSync(Primitive ports, Primitive speed1, Primitive speed2)
	{
		WriteLine($"Motor.StartSync {ports} {speed1} {speed2}");
		int[] motors = Motors(ports);
		speeds[motors[0]] = speed1.Number;
		speeds[motors[1]] = speed2.Number;
	}

	public static void StartPower(Primitive ports, Primitive power)
	{
		WriteLine($"Motor.StartPower {ports} {power}");
		foreach (int motor in Motors(ports))
		{
			speeds[motor] = power.Number;
		}
	}

	public static void Stop(Primitive ports, Primitive brake)
	{
		WriteLine($"Motor.Stop {ports} {brake}");
		foreach (int motor in Motors(ports))
		{
			speeds[motor] = 0;
		}
	}

	/// <summary>
	/// Move adds the whole count at once and returns, while EV3Basic's Move blocks until the motor
	/// reaches its angle.
	/// </summary>
	public static void Move(Primitive ports, Primitive speed, Primitive degrees, Primitive brake)
	{
		WriteLine($"Motor.Move {ports} {speed} {degrees} {brake}");
		foreach (int motor in Motors(ports))
		{
			counts[motor] += Math.Sign(speed.Number) * degrees.Number;
		}
	}
}

public static class LCD
{
	public static void Clear() => WriteLine("LCD.Clear");

	public static void Text(Primitive color, Primitive x, Primitive y, Primitive font, Primitive text) => WriteLine($"LCD.Text {color} {x} {y} {font} {text}");
}
