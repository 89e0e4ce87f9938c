using UnityEngine;

/// <summary>
/// Visuals for any Grappling Hook type weapon. Handles sprites, wire spool spinning, hook visibility and the dissolve in/out effect.
/// </summary>
public class WeaponVisual_GrapplingHook : MonoBehaviour, IWeaponVisuals
{
	[SerializeField] private SpriteRenderer sprite_weaponBase;
	[SerializeField] private SpriteRenderer sprite_weaponBarrel;
	[SerializeField] private SpriteRenderer sprite_Hook;
	[SerializeField] private SpriteRenderer sprite_weaponBarrel_wire_spool;

	private WeaponVisuals weaponVisuals;



	private WeaponDissolveInOutEffect weaponDissolveInOutEffect;		//Uses a shader.


	[SerializeField] private AudioSourceScript audio_projectile_charging_and_firing;

	private Weapon_GrapplingHook.Enum_GrapplingHookState enum_GrapplingHookState;

	private float wire_spool_spinning_speed = 1000f;
	private float time_wire_spool_should_spin_after_hitting_something = 1f;	//How long the spool keeps spinning down after the hook stops moving.
	/// <summary>
	/// Starts at 0, so the spool also spins down for one second right after the object is created,
	/// even before any shot.
	/// </summary>
	private float elapsedTime_wire_spool_spinning_after_hitting_something = 0f;	//In seconds.
	private float new_wire_spool_rotation_angle;//For wire spool.



	private void Awake()
	{
		// Needs a WeaponDissolveInOutEffect on the same GameObject. If it is missing, init and the
		// fade methods fail on a null reference.
		weaponDissolveInOutEffect = transform.GetComponent<WeaponDissolveInOutEffect>();
	}//Awake



	public void init( WeaponVisuals weaponVisuals )
	{
		this.weaponVisuals = weaponVisuals;


		// Sorting differs by mount. On top mounts the spool is drawn between base and barrel; on
		// side mounts it is drawn behind both.
		if ( weaponVisuals.getShipFixture_Weapon().getIsTopMountedWeapon() ) 
		{
			if ( ClientSettings.IS_USE_TOP_MOUNTED_BASE_SPRITE )
			{
				sprite_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite( StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings( weaponVisuals.Get_Weapon_ID() ).sprite_file_name_top_mounted_weapon_base );
			} 
			else
			{
				// With top-mounted base sprites turned off, the base renderer stays but draws
				// nothing.
				sprite_weaponBase.sprite = null;
			}


			sprite_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite( StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings( weaponVisuals.Get_Weapon_ID() ).sprite_file_name_top_mounted_weapon_barrel );

			sprite_weaponBase.sortingOrder = 1;
			sprite_weaponBarrel.sortingOrder = 3;
			sprite_weaponBarrel_wire_spool.sortingOrder = 2;
		} 
		else 
		{
			sprite_weaponBase.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite( StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings( weaponVisuals.Get_Weapon_ID() ).sprite_file_name_side_mounted_weapon_base );

			sprite_weaponBarrel.sprite = GameMaster.GM.getSpriteAtlas_shipFixtures().GetSprite( StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings( weaponVisuals.Get_Weapon_ID() ).sprite_file_name_side_mounted_weapon_barrel );

			sprite_weaponBase.sortingOrder = 3;
			sprite_weaponBarrel.sortingOrder = 2;
			sprite_weaponBarrel_wire_spool.sortingOrder = 1;
		}


		//Set up the dissolve in/out effect material. Just to be safe, we set it not only on the main ship fixture sprite, but on all the child sprites, just in case they're not children of the main sprite. 
		getWeaponDissolveInOutEffect().set_DissolveEffect_Material_to_SpriteRenderers( new SpriteRenderer[]{ sprite_weaponBase, sprite_weaponBarrel, sprite_weaponBarrel_wire_spool, sprite_Hook } );
	}//init



	private void Update()
	{
		//This spins the wire spool.
		if ( enum_GrapplingHookState == Weapon_GrapplingHook.Enum_GrapplingHookState.Active_in_motion ) 
		{
			// Adds degrees each frame at a steady speed. At 60 frames per second that is about
			// 16.7 degrees per frame.
			new_wire_spool_rotation_angle = sprite_weaponBarrel_wire_spool.transform.localEulerAngles.z + Time.deltaTime * wire_spool_spinning_speed;
			sprite_weaponBarrel_wire_spool.transform.localEulerAngles = Vector3.forward * new_wire_spool_rotation_angle;
			
		} 
		else
		{
			//After the hook stops moving, the spool keeps spinning while slowing down over a fixed time.
			if ( elapsedTime_wire_spool_spinning_after_hitting_something < time_wire_spool_should_spin_after_hitting_something )
			{
				// Speed falls linearly from full to zero over the spin-down time. For example,
				// halfway through (0.5 of 1 second) it spins at 500 degrees per second.
				new_wire_spool_rotation_angle = sprite_weaponBarrel_wire_spool.transform.localEulerAngles.z + Time.deltaTime * ( wire_spool_spinning_speed * ( 1 - ( elapsedTime_wire_spool_spinning_after_hitting_something / time_wire_spool_should_spin_after_hitting_something ) ) );
				sprite_weaponBarrel_wire_spool.transform.localEulerAngles = Vector3.forward * new_wire_spool_rotation_angle;

				// The timer stops at the limit and is not reset here. A later spin-down only
				// starts when it is set back to 0 on leaving Active_in_motion.
				elapsedTime_wire_spool_spinning_after_hitting_something += Time.deltaTime;
			}
		}
	}//Update



	public void setProjectileFired()
	{

	}//setProjectileFired



	/// <summary>
	/// The hook sprite shows only in Not_active. Any other value still replaces the stored state.
	/// </summary>
	public void Set_Projectile_GrappleHook_State( Weapon_GrapplingHook.Enum_GrapplingHookState enum_GrapplingHookState )
	{
		if ( enum_GrapplingHookState == Weapon_GrapplingHook.Enum_GrapplingHookState.Not_active ) 
		{
			set_Enable_GrapplingHook_Hook( true );

			// The spin-down restarts only when leaving Active_in_motion. Moving between Not_active
			// and Active_attached does not restart it.
			if ( this.enum_GrapplingHookState == Weapon_GrapplingHook.Enum_GrapplingHookState.Active_in_motion )
			{
				//Restart the spin-down of the wire spool.
				elapsedTime_wire_spool_spinning_after_hitting_something = 0f;
			}
		} 
		else if ( enum_GrapplingHookState == Weapon_GrapplingHook.Enum_GrapplingHookState.Active_in_motion ) 
		{
			set_Enable_GrapplingHook_Hook( false );
		} 
		else if ( enum_GrapplingHookState == Weapon_GrapplingHook.Enum_GrapplingHookState.Active_attached ) 
		{
			set_Enable_GrapplingHook_Hook( false );

			if ( this.enum_GrapplingHookState == Weapon_GrapplingHook.Enum_GrapplingHookState.Active_in_motion )
			{
				//Restart the spin-down of the wire spool.
				elapsedTime_wire_spool_spinning_after_hitting_something = 0f;
			}
		}


		// Saved last because the checks above compare the new state with the previous one.
		this.enum_GrapplingHookState = enum_GrapplingHookState;
	}//Set_Projectile_GrappleHook_State



	/// <summary>
	/// The hook is visible when the weapon is not firing/hooking.
	/// </summary>
	private void set_Enable_GrapplingHook_Hook( bool isEnable )
	{
		sprite_Hook.enabled = isEnable;
	}//set_Enable_GrapplingHook_Hook



	public void startChargingProjectile()
	{

	}//startChargingProjectile



	public void stopChargingProjectile()
	{

	}//stopChargingProjectile



	public void setWeaponDisconnectedFromMainBody()
	{
		
	}//setWeaponDisconnectedFromMainBody



	public void setChangingWeapon_In_over_time( float fadeTime )
	{
		getWeaponDissolveInOutEffect().reverseDissolve_fadeIn( fadeTime, new SpriteRenderer[]{ sprite_weaponBase, sprite_weaponBarrel } );
	}//setChangingWeapon_In_over_time



	public void setChangingWeapon_Out_over_time( float fadeTime )
	{
		getWeaponDissolveInOutEffect().startDissolve_fadeOut( fadeTime, new SpriteRenderer[]{ sprite_weaponBase, sprite_weaponBarrel } );
	}//setChangingWeapon_Out_over_time



	public void setChangingWeapon_In_Finished()
	{
		
	}//setChangingWeapon_In_Finished



	public WeaponDissolveInOutEffect getWeaponDissolveInOutEffect()
	{
		return weaponDissolveInOutEffect;
	}//getWeaponDissolveInOutEffect



}//WeaponVisual_GrapplingHook
