/*
 * Splits collider work between the main thread and a background thread through a shared flag.
 * After the game starts, Update runs ManaCollider3 and sets the flag once more than 0.105 s pass
 * while the flag is clear. The thread checks every 100 ms; when the flag is set and threadPause is
 * false, it runs ManaCollider1 then ManaCollider2 and clears the flag.
 */
using System.Threading;
using UnityEngine;

public class ThreedSyori : MonoBehaviour
{
	private void Start()
	{
		ThreedSyori.inst = this;
		this.enemyFloorMana = this.mainC.enemyFloorMana;
		this.m_Thread = new Thread(new ThreadStart(this.procOnThread));
		this.m_Thread.Start();
	}

	private void procOnThread()
	{
		for (;;)
		{
			if (this.on && !this.threadPause)
			{
				this.enemyFloorMana.ManaCollider1();
				this.mainC.myMana.ManaCollider2(this.enemyFloorMana.floorOnEnemy);
				this.on = false;
			}
			Thread.Sleep(100);
		}
	}

	private void OnApplicationQuit()
	{
		if (this.m_Thread != null)
		{
			// Stops the endless polling loop when the application quits.
			this.m_Thread.Abort();
		}
	}

	public void optionON()
	{
	}

	private void Update()
	{
		if (!this.mainC.gameStartOn)
		{
			return;
		}
		// Time builds up only while the flag is clear, so a new pass waits until the thread has
		// finished the last one.
		if (!this.on)
		{
			this.ManeColliderTime += Time.deltaTime;
			if (this.ManeColliderTime > 0.105f)
			{
				this.ManeColliderTime = 0f;
				this.on = true;
				this.mainC.enemyFloorMana.ManaCollider3(this.mainC.myMana.myFloorTiems);
			}
		}
	}

	public static ThreedSyori inst;

	public MainGame mainC;

	private EnemyFloorManager enemyFloorMana;

	private Thread m_Thread;

	private bool on;

	public bool threadPause;

	private float ManeColliderTime;
}
