/*
 * Emits short-lived mesh particles that face the camera, swell and shrink over their lives, and
 * fly forward along randomized angles. Update starts particles while the emitter is on, then
 * retires expired ones to a recycle stack, then scales and moves the live ones. createParticle
 * reuses a retired particle before it instantiates a copy of orgObj. Main must run before the
 * first createParticle call, because new particles are parented under the object it creates.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class particleData
{
	public UnityEngine.GameObject obj;
	public UnityEngine.Mesh mesh;
	public UnityEngine.Vector3[] orgMeshVertices;
	public UnityEngine.Vector3[] meshVertices;
	public float startTime;
	public float lifeDuration;
	public UnityEngine.Vector3 currentAngle;
	public float speed;
}

[Serializable]
public class litePartcleEmitter : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject orgObj;
	public bool on;
	/// <summary>
	/// The value of on at the end of the last Update, used to catch the frame on turns on.
	/// </summary>
	private bool prevOn;
	public float particlesCreateInterval;
	public float particlesLifeDurationMin;
	public float particlesLifeDurationMax;
	public UnityEngine.Vector3 particlesScaleMin;
	public UnityEngine.Vector3 particlesScaleMax;
	public UnityEngine.Vector3 particlesAngleMin;
	public UnityEngine.Vector3 particlesAngleMax;
	public float particlesAngleSpeedMin;
	public float particlesAngleSpeedMax;
	public float particlesStartPos;
	/// <summary>
	/// Live particles; it never holds more than maxParticleCount entries.
	/// </summary>
	private UnityScript.Lang.Array particlesArr;
	/// <summary>
	/// Retired particles, used as a stack: the most recently retired one is reused first.
	/// </summary>
	private UnityScript.Lang.Array recycleParticlesArr;
	private UnityEngine.GameObject particlesParent;
	private float nextCreateParticleTime;
	/// <summary>
	/// Scratch fields reused by the Update loops.
	/// </summary>
	private particleData pd;
	private float pdCurrentTime;
	public createTypes createType;
	public int createParticleCount;
	public int maxParticleCount;
	
	public litePartcleEmitter()
	{
		particlesCreateInterval = 0.016f;
		particlesLifeDurationMin = 0.5f;
		particlesLifeDurationMax = 1f;
		particlesScaleMin = new UnityEngine.Vector3(0f, 0f, 0f);
		particlesScaleMax = new UnityEngine.Vector3(1f, 1f, 1f);
		particlesAngleMin = new UnityEngine.Vector3(-20f, -20f, 0f);
		particlesAngleMax = new UnityEngine.Vector3(0f, 20f, 0f);
		particlesAngleSpeedMin = 5f;
		particlesAngleSpeedMax = 10f;
		particlesArr = new UnityScript.Lang.Array();
		recycleParticlesArr = new UnityScript.Lang.Array();
		createParticleCount = 1;
		maxParticleCount = 40;
	}
	
	/// <summary>
	/// Needs pd.mesh and both vertex arrays, which createParticle sets only when the object has a
	/// MeshFilter.
	/// </summary>
	public virtual void scaleParticle(particleData pd, UnityEngine.Vector3 scaleValue)
	{
		int vertexCount = pd.orgMeshVertices.Length;
		int i = 0;
		while (i < vertexCount)
		{
			pd.meshVertices[i].x = pd.orgMeshVertices[i].x * scaleValue.x;
			pd.meshVertices[i].y = pd.orgMeshVertices[i].y * scaleValue.y;
			pd.meshVertices[i].z = pd.orgMeshVertices[i].z * scaleValue.z;
			i++;
		}
		pd.mesh.vertices = pd.meshVertices;
	}
	
	public virtual void active(bool b)
	{
		if (b) on = true; else on = false;
	}
	
	public virtual void createParticle()
	{
		// The cap counts only live particles, so recycled ones do not take a slot.
		if (particlesArr.length < maxParticleCount)
		{
			particleData particle = null;
			if (recycleParticlesArr.length == 0)
			{
				particle = new particleData();
				particle.obj = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(orgObj, this.transform.position, this.transform.rotation);
				particle.obj.AddComponent<litePartcleLookAtCam>();
				particle.obj.transform.parent = particlesParent.transform;
				if ((UnityEngine.MeshFilter) particle.obj.GetComponent(typeof(UnityEngine.MeshFilter)))
				{
					particle.mesh = ((UnityEngine.MeshFilter) particle.obj.GetComponent(typeof(UnityEngine.MeshFilter))).mesh;
					particle.orgMeshVertices = particle.mesh.vertices;
					particle.meshVertices = particle.mesh.vertices;
				}
				// New particles show while the emitter is on; those Start makes before then stay hidden
				// until they are reused.
				particle.obj.active = on;
			}
			else
			{
				particle = (particleData) recycleParticlesArr[recycleParticlesArr.length-1];
				recycleParticlesArr.pop();
				particle.obj.active = true;
				particle.obj.transform.position = this.transform.position;
			}
			particle.startTime = UnityEngine.Time.time;
			// A value drawn evenly between min and max. For example, with 0.5 and 1 and a random
			// value of 0.4, the lifetime is 0.5 + 0.5 × 0.4 = 0.7 seconds.
			particle.lifeDuration = particlesLifeDurationMin + (particlesLifeDurationMax - particlesLifeDurationMin) * UnityEngine.Random.value;
			particle.currentAngle.x = particlesAngleMin.x + (particlesAngleMax.x - particlesAngleMin.x) * UnityEngine.Random.value;
			particle.currentAngle.y = particlesAngleMin.y + (particlesAngleMax.y - particlesAngleMin.y) * UnityEngine.Random.value;
			particle.currentAngle.z = particlesAngleMin.z + (particlesAngleMax.z - particlesAngleMin.z) * UnityEngine.Random.value;
			particle.obj.transform.localEulerAngles = particle.currentAngle + this.transform.localEulerAngles;
			// particlesAngleSpeedMin and particlesAngleSpeedMax set the forward speed in units per
			// second.
			particle.speed = particlesAngleSpeedMin + (particlesAngleSpeedMax - particlesAngleSpeedMin) * UnityEngine.Random.value;
			// Pushes the particle particlesStartPos units forward from the emitter along its new
			// facing.
			particle.obj.transform.Translate(0f, 0f, particlesStartPos);
			particlesArr.push(particle);
		}
	}
	
	public virtual void Start()
	{
		if (createType == createTypes.once)
		{
			for (int i = 0; i < createParticleCount; i++) createParticle();
		}
	}

	public virtual void Update()
	{
		if (on)
		{
			if (createType == createTypes.continuous)
			{
				// On the frame on turns on, this backdates the timer by one interval, so the first
				// burst makes one interval's worth of particles.
				if (prevOn != on) nextCreateParticleTime = UnityEngine.Time.time - particlesCreateInterval;
				if (!(nextCreateParticleTime > UnityEngine.Time.time))
				{
					// One batch is made per elapsed interval, capped at 3. For example, a 0.05 s
					// gap at 0.016 s gives ceil(3.125) = 4 batches, which the cap cuts to 3. A gap
					// of exactly 0 gives none.
					int count = (int) (UnityEngine.Mathf.Ceil((UnityEngine.Time.time - nextCreateParticleTime) / particlesCreateInterval) * createParticleCount);
					if (count > 3) count = 3;
					int j = 0;
					while (j < count)
					{
						createParticle();
						j++;
					}
					nextCreateParticleTime = UnityEngine.Time.time + particlesCreateInterval;
				}
			}
			if (createType == createTypes.once && prevOn != on)
			{
				int j = 0;
				while (j < createParticleCount)
				{
					createParticle();
					j++;
				}
				// Switching off makes each later call of active(true) fire another burst.
				on = false;
			}
		}
		int i2 = 0;
		while (i2 < particlesArr.length)
		{
			this.pd = (particleData) particlesArr[i2];
			if (!(pd.startTime + pd.lifeDuration > UnityEngine.Time.time))
			{
				recycleParticlesArr.push(pd);
				particlesArr.RemoveAt(i2);
				pd.obj.transform.localEulerAngles = pd.currentAngle;
				pd.obj.active = false;
				// Steps back so the element shifted into this slot is not skipped.
				i2--;
			}
			i2++;
		}
		int i3 = 0;
		while (i3 < particlesArr.length)
		{
			this.pd = (particleData) particlesArr[i3];
			pdCurrentTime = UnityEngine.Time.time - pd.startTime;
			float normalTime = pdCurrentTime / pd.lifeDuration;
			// The scale ratio runs 0 at birth, 1 at half life and 0 at death. At normalTime 0.5
			// the particle is at particlesScaleMax.
			float scaleRatio = UnityEngine.Mathf.Sin(normalTime * UnityEngine.Mathf.PI);
			UnityEngine.Vector3 scaleValue = particlesScaleMin + (particlesScaleMax - particlesScaleMin) * scaleRatio;
			scaleParticle(pd, scaleValue);
			// Setting the rotation again every frame from the emitter's angles makes a turning
			// emitter steer its live particles too.
			pd.obj.transform.localEulerAngles = pd.currentAngle + this.transform.localEulerAngles;
			pd.obj.transform.Translate(0f, 0f, pd.speed * UnityEngine.Time.deltaTime);
			i3++;
		}
		prevOn = on;
	}
	
	public virtual void Main()
	{
		particlesParent = new UnityEngine.GameObject();
		particlesParent.name = this.gameObject.name + "(particles)";
	}
}
