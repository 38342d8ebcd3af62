// Stand-in for the vehicle-physics asset: a plain longitudinal model of a rear-driven car running
// along +z. Engine power and a torque limit give the drive force, rear grip caps what the tyres put
// down (the surplus spins the driven wheels), rpm follows the driven wheels through the gearing,
// the clutch lets the engine free-rev, and the brakes stop the car.
using System;
using UnityEngine;

public class AxisCarController : MonoBehaviour
{
	public float throttleOverride;
	public bool fullThrottleOverride;
	public bool brakeOverride;
	public bool clutchDisengaged;
}

public class Wheel : MonoBehaviour
{
	public GameObject model;
	public float angularVelocity;
	public float forwardGripFactor = 1f;
	public float rotationalInertia = 1f;
	public float slipVelo;
	public float radius = 0.34f;
}

[Serializable]
public class Axle
{
	public float forwardGripFactor = 1f;
	public Wheel[] wheels = new Wheel[0];
	public Wheel leftWheel;
	public Wheel rightWheel;
}

public class Axles : MonoBehaviour
{
	public Axle frontAxle = new Axle();
	public Axle rearAxle = new Axle();
	public Wheel[] allWheels = new Wheel[0];
}

public class CarDynamics : MonoBehaviour
{
}

public class Drivetrain : MonoBehaviour
{
	public float rpm;
	public int gear = 2;
	public float[] gearRatios = { -3f, 0f, 2.66f, 1.78f, 1.30f, 1f, 0.74f };
	public float finalDriveRatio = 3.4f;
	public float maxRPM = 8000f;
	public float minRPM = 1000f;
	public float maxPower = 600f;
	public float revLimiterTime = 0.1f;
	public float wheelTireVelo;
	public Wheel[] poweredWheels = new Wheel[0];
	public bool isNetworkedCar;

	// Tyre force per unit of rear grip, as a share of the car's weight: grip 5 puts down 1 g.
	const float GripPerFactor = 0.2f;
	const float Efficiency = 0.6f;
	const float PeakPowerRPM = 6000f;
	const float EngineInertia = 0.15f;
	const float RollingResistance = 0.015f;
	const float AeroDrag = 2.4f;
	const float FreeRevRise = 10000f;
	const float FreeRevFall = 5000f;
	const float G = 9.81f;
	// Brakes give half a g: they stop a car off the throttle, while a car held on the brakes at
	// full throttle still pulls away if its tyres put down more than that.
	const float BrakeDecel = 0.5f;

	float limiterCutUntil = -1f;

	void FixedUpdate()
	{
		AxisCarController controller = GetComponent<AxisCarController>();
		Axles axles = GetComponent<Axles>();
		Rigidbody body = GetComponent<Rigidbody>();
		if (isNetworkedCar || controller == null || axles == null || body == null || axles.rearAxle == null)
		{
			return;
		}
		Wheel[] driven = DrivenWheels(axles);
		if (driven.Length == 0)
		{
			return;
		}
		float dt = Time.fixedDeltaTime;
		float mass = Mathf.Max(body.mass, 1f);
		float v = body.velocity.z;
		float radius = Mathf.Max(driven[0].radius, 0.05f);
		float omega = driven[0].angularVelocity;
		float throttle = controller.fullThrottleOverride ? 1f : Mathf.Clamp(controller.throttleOverride, 0f, 1f);
		bool inGear = gear >= 2 && gearRatios != null && gear < gearRatios.Length && gearRatios[gear] * finalDriveRatio > 0f;
		float ratio = inGear ? gearRatios[gear] * finalDriveRatio : 0f;
		float toRPM = ratio * 60f / (2f * (float)Math.PI);
		float force = 0f;
		bool gripping = true;
		float drive = 0f;
		float inertia = 0f;

		if (!controller.clutchDisengaged && inGear)
		{
			rpm = Mathf.Max(Mathf.Abs(omega) * toRPM, minRPM);
			if (rpm >= maxRPM)
			{
				limiterCutUntil = Time.time + revLimiterTime;
			}
			bool cut = rpm >= maxRPM || Time.time < limiterCutUntil;
			drive = cut ? 0f : EngineTorque(throttle) * ratio * Efficiency / radius;
			float grip = Mathf.Max(axles.rearAxle.forwardGripFactor, 0f) * GripPerFactor * mass * G;
			gripping = omega * radius - v <= 0.5f && drive <= grip;
			force = gripping ? drive : grip;
			inertia = EngineInertia * ratio * ratio;
			foreach (Wheel w in driven)
			{
				inertia += Mathf.Max(w.rotationalInertia, 0.1f);
			}
		}
		else
		{
			float target = throttle > 0f ? Mathf.Max(maxRPM * throttle, minRPM) : minRPM;
			rpm = rpm < target ? Mathf.Min(rpm + FreeRevRise * dt, target) : Mathf.Max(rpm - FreeRevFall * dt, target);
		}

		if (controller.brakeOverride)
		{
			force -= Mathf.Sign(v) * Mathf.Min(BrakeDecel * mass * G, mass * Mathf.Abs(v) / dt);
		}
		float resist = RollingResistance * mass * G + AeroDrag * v * v;
		float vAfter = v + force / mass * dt;
		if (vAfter != 0f)
		{
			force -= Mathf.Sign(vAfter) * Mathf.Min(resist, mass * Mathf.Abs(vAfter) / dt);
		}
		body.AddForce(Vector3.forward * force);
		float vNext = v + force / mass * dt;
		float rollingOmega = vNext / radius;

		if (!controller.clutchDisengaged && inGear)
		{
			if (gripping)
			{
				omega = rollingOmega;
			}
			else
			{
				// The drive the tyres can't put down spins the wheels (and engine) up.
				float grip = Mathf.Max(axles.rearAxle.forwardGripFactor, 0f) * GripPerFactor * mass * G;
				omega = Mathf.Max(omega, v / radius) + (drive - grip) * radius / inertia * dt;
				omega = Mathf.Max(Mathf.Min(omega, maxRPM / toRPM), rollingOmega);
			}
			rpm = Mathf.Max(Mathf.Abs(omega) * toRPM, minRPM);
		}
		else
		{
			// Spinning wheels settle back to rolling with the car.
			omega = rollingOmega + (omega - rollingOmega) * Mathf.Max(0f, 1f - dt / 0.3f);
		}

		foreach (Wheel w in driven)
		{
			w.angularVelocity = omega;
			w.slipVelo = omega * radius - vNext;
		}
		wheelTireVelo = omega * radius;
		if (axles.allWheels != null)
		{
			foreach (Wheel w in axles.allWheels)
			{
				if (w != null && Array.IndexOf(driven, w) < 0)
				{
					w.angularVelocity = vNext / Mathf.Max(w.radius, 0.05f);
					w.slipVelo = 0f;
				}
			}
		}
	}

	// Full torque up to the power peak, then power eases off toward high rpm.
	float EngineTorque(float throttle)
	{
		float over = Mathf.Max(rpm - PeakPowerRPM, 0f) / 4000f;
		float power = maxPower * 745.7f * throttle * Mathf.Max(1f - 0.5f * over * over, 0f);
		float engineOmega = Mathf.Max(rpm, PeakPowerRPM) * 2f * (float)Math.PI / 60f;
		return power / engineOmega;
	}

	Wheel[] DrivenWheels(Axles axles)
	{
		if (poweredWheels != null && poweredWheels.Length > 0 && poweredWheels[0] != null)
		{
			return poweredWheels;
		}
		if (axles.rearAxle.wheels != null && axles.rearAxle.wheels.Length > 0 && axles.rearAxle.wheels[0] != null)
		{
			return axles.rearAxle.wheels;
		}
		if (axles.rearAxle.leftWheel != null && axles.rearAxle.rightWheel != null)
		{
			return new Wheel[] { axles.rearAxle.leftWheel, axles.rearAxle.rightWheel };
		}
		return new Wheel[0];
	}
}
