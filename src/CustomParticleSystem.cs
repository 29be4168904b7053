using UnityEngine;

public class CustomParticleSystem : MonoBehaviour 
{
	private ParticleSystem ps;

    public CustomSoundManager soundManager;

	private int liveCount = 0;

    public CustomParticleSystem()
    {
        
    }

	void Start () 
	{
		ps = GetComponent<ParticleSystem>();
	}
	
	void Update () 
	{
		if (ps.IsAlive())
		{
			int i = ps.particleCount;
			if (i < liveCount && i % 2 == 0)
			{
                this.soundManager.PlaySound(CustomSoundEntry.RUBY_COLLECT);
			}

			liveCount = i;
		}
	}
}
