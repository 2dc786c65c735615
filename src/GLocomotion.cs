/*
 * Drives one gangster's Animator through an integer parameter, iBLState, plus one float blend
 * parameter per state. Gangster.UpdateAnim calls a Do method every frame. It writes the state code
 * while the base layer is elsewhere and -1 once the named state is playing, so the transition
 * fires once instead of on every frame, and then it writes the blend value. DoReload also tells
 * the gangster when the reload clip has finished, through ReloadComplete.
 */
using UnityEngine;

public class GLocomotion 
{		
	/// <summary>
	/// State codes written to iBLState; -1 means no transition is requested.
	/// </summary>
	private const int IDLE = 1;
	private const int READYFLIGHT = 2;
	private const int RANDOMMOVE = 3;
	private const int CAREFULMOVE = 4;
	private const int SHOOT = 5;
	private const int RELOAD = 6;
	private const int DIE = 7;
	
	private Animator m_Animator = null;
	
    private int m_iBLState;
	

    private int m_fShoot;
	private int m_fIdle;
	private int m_fRandomMove;
	private int m_fDie;
	private int m_fCarefulMove;
	private int m_fReload;
	private int m_fReadyFlight;
	
	
	private Gangster gangster;
	
	
	private bool bShoot;
	private bool bReload;
	
	
	public GLocomotion(Animator animator,Gangster g)
	{	    
		m_Animator = animator;
		
		// Parameter names are hashed once here, so each per-frame call passes an int instead of a
		// string.
		m_iBLState = Animator.StringToHash("iBLState");		
		
		m_fShoot = Animator.StringToHash("fShoot");
		m_fIdle = Animator.StringToHash("fIdle");
		m_fRandomMove = Animator.StringToHash("fRandomMove");
		m_fDie = Animator.StringToHash("fDie");	
		
		
		m_fCarefulMove = Animator.StringToHash("fCarefulMove");
		m_fReadyFlight = Animator.StringToHash("fReadyFlight");
		m_fReload = Animator.StringToHash("fReload");	
		
		gangster = g;
	}		
	
	public void DoIdle(float fidle)
	{
		if(m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Idle"))	
		{	
			m_Animator.SetInteger(m_iBLState,-1);			
		}
		else
		{		
			m_Animator.SetInteger(m_iBLState,IDLE);	
		}
		
		m_Animator.SetFloat(m_fIdle,fidle);		
	}
	
	public void DoReadyFlight(float fReadyFlight)
	{		
		if(m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.ReadyFlight"))	
		{	
			m_Animator.SetInteger(m_iBLState,-1);			
		}
		else
		{		
			m_Animator.SetInteger(m_iBLState,READYFLIGHT);	
		}
		
		m_Animator.SetFloat(m_fReadyFlight,fReadyFlight);
	}
	
	public void DoRandomMove(float fRandomMove)
	{		
		if(m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.RandomMove"))	
		{	
			m_Animator.SetInteger(m_iBLState,-1);			
		}
		else
		{		
			m_Animator.SetInteger(m_iBLState,RANDOMMOVE);	
		}
		
		m_Animator.SetFloat(m_fRandomMove,fRandomMove);
	}
	
	public void DoCarefulMove(float fCarefulMove)
	{		
		if(m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.CarefulMove"))	
		{	
			m_Animator.SetInteger(m_iBLState,-1);			
		}
		else
		{		
			m_Animator.SetInteger(m_iBLState,CAREFULMOVE);	
		}
		
		m_Animator.SetFloat(m_fCarefulMove,fCarefulMove);
	}
	
	/// <summary>
	/// Shooting depends on bShoot rather than the current state: SHOOT on a frame where a shot
	/// fires and -1 otherwise, while fshoot is the aim-pitch blend worked out in
	/// Gangster.UpdateAnim.
	/// </summary>
	public void DoShoot(float fshoot,GType wpType,bool bShoot)
	{
		AnimatorStateInfo si = m_Animator.GetCurrentAnimatorStateInfo(0);
		
		if(bShoot)		
		{								
			m_Animator.SetInteger(m_iBLState,SHOOT);
		}
		else
		{		
			m_Animator.SetInteger(m_iBLState,-1);
		}
		
		m_Animator.SetFloat(m_fShoot,fshoot);
	}
	
	public void DoReload(float fReload)
	{
		AnimatorStateInfo ai = m_Animator.GetCurrentAnimatorStateInfo(0);
		
		// Entering the reload state sets bReload; once the clip's normalizedTime reaches 1,
		// meaning it has played through once, the flag is cleared so ReloadComplete is called just
		// once per reload.
		if(!ai.IsName("Base Layer.Reload"))	
		{			  
			m_Animator.SetInteger(m_iBLState,RELOAD);	

			bReload = true;
		}
		else
		{
			if(bReload&&ai.normalizedTime>=1)
			{
				bReload = false;
				
				gangster.ReloadComplete();				
			}
			
			m_Animator.SetInteger(m_iBLState,-1);
		}
		
		m_Animator.SetFloat(m_fReload,fReload);
	}
	
	
	public void DoDie(float fDie)
	{
		if(!m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Die"))
		{
			m_Animator.SetInteger(m_iBLState,DIE);		
		}
		else
		{
			m_Animator.SetInteger(m_iBLState,-1);
		}
		
		m_Animator.SetFloat(m_fDie,fDie);		
	}
}
