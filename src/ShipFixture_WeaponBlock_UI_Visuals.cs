/*
 * Draws a weapon HUD panel from pooled rectangle sprites: a background frame, a row of ammo slots
 * along the top and a time-between-shots bar along the bottom. init must run first with the owning
 * weapon fixture; it sets PPM, creates the slot list, frame and bar, then applies colors.
 * setAmmoSlots builds the slot row for a capacity, and update resizes the bars from the fixture's
 * recharge and cooldown timers. Visibility is a pair of alpha values moved by
 * updateFadeInFadeOutVisuals and pushed to every sprite by updateColors, which zeroes them when
 * the HUD setting is off.
 */
using Cinemachine.Utility;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using static Cinemachine.CinemachineOrbitalTransposer;
using static ShipFixture_WeaponBlock_UI_Visuals;

public class ShipFixture_WeaponBlock_UI_Visuals : MonoBehaviour
{
	public GameObject prefab_rectangleSprite;

	private ShipFixture_Weapon weaponFixture;

	/// <summary>
	/// Pixels-per-meter factor: sizes below are in pixels, every local position divides by PPM, and
	/// local scales keep the pixel values.
	/// </summary>
	private short PPM;
	private RectangleSprite rectangleSprite_backgroundFrame;	
	private RectangleSprite rectangleSprite_timeBetweenShotsBar;

	/// <summary>
	/// Slot i is drawn i places from the left; setAmmoSlots keeps the count equal to maxAmmo.
	/// </summary>
	private List<RectangleSprite> list_rectangleSprites_ammoSlots;
	
	/// <summary>
	/// Set while a cooldown redraw runs, so one more pass restores the full bar after the cooldown
	/// ends.
	/// </summary>
	private bool isNeedUpdateTimeBetweenShotsBar;
	/// <summary>
	/// Same pattern for the ammo row: set while recharging, forcing one final redraw once
	/// recharging stops.
	/// </summary>
	private bool isNeedUpdateAmmoBars;

	private float frameWidth = 128;
	public float frameHeight = 50;
	/// <summary>
	/// Target alphas for fade-in and instant show; both are 200/255.
	/// </summary>
	private static float color_frame_alpha = ((float)200) / 255; // 0.78431372549019607843137254901961
	private static float color_content_alpha = ((float)200) / 255; // 0.78431372549019607843137254901961
	/// <summary>
	/// Alphas actually applied; they move between 0 and the targets above.
	/// </summary>
	float color_current_frame_alpha = color_frame_alpha;
	float color_current_content_alpha = color_content_alpha;

	Color color_frame = new Color(0, 0, 0, color_frame_alpha);
	Color color_ammoSlot_full = new Color(0, 1, 0, color_content_alpha); // i tried 10, 198, 81 but it wasn't as pretty
	Color color_ammoSlot_recharging = new Color(255f / 255, 216f / 255, 0, color_content_alpha);
	Color color_ammoSlot_empty = new Color(100f / 255, 100f / 255, 100f / 255, color_content_alpha);

	Color color_timeBetweenShotsBar_full = new Color(255f / 255, 255f / 255, 255f / 255, color_content_alpha);
	Color color_timeBetweenShotsBar_recharging = new Color(180f / 255, 180f / 255, 180f / 255, color_content_alpha);

	Color color_noWeapon_redBar = new Color(255f / 255, 0, 0, color_content_alpha);

	private Color tempColor;
	
	/// <summary>
	/// Inner width set in init: 128 - 2 * 4 = 120 px, shared by the slot row and the bar.
	/// </summary>
	private float frameContentMaxWidth;

	private float frameBorder = 4;
	private float spaceBetweenAmmoSlots = 5;
	private float ammoSlotWidth;
	/// <summary>
	/// With frameHeight 50 the slot row centre sits at 25 - 9.5 - 4 = 11.5 px and the bar at -11.5
	/// px, keeping both inside the 4 px border.
	/// </summary>
	private float ammoSlotsHeight = 19;
	private float ammoSlotPositionY;
	
	private float timeBetweenShotsBarHeigth = 19;

	/// <summary>
	/// Frame at 0 draws behind the slots and bar at 1.
	/// </summary>
	private int sortingOrder_backgroundFrame = 0;
	private int sortingOrder_ammoSlots = 1;
	private int sortingOrder_timeBetweenShotsBar = 1;

	public bool isFadeVisualOut = false;
	public bool isFadeVisualIn = false;
	/// <summary>
	/// Lerp rate per second: at 10 and a 0.016 s frame each step closes 16% of the remaining gap.
	/// </summary>
	private float fadeInVisualsSpeed = 10;
	private float fadeOutVisualsSpeed = 10;

	public void init(ShipFixture_Weapon weaponFixture)
	{
		// PPM and frameContentMaxWidth must be set before setTimeBetweenShotsBar uses them, and
		// both sprites and the list must exist before updateColors reads them.
		PPM = FinalSettings.PixelsPerMeter;
		this.weaponFixture = weaponFixture;
		list_rectangleSprites_ammoSlots = new List<RectangleSprite>();
		frameContentMaxWidth = (frameWidth - (frameBorder * 2));// frameContent is equal to frame width minus the border on both sides
		setBackgroundFrame();
		setTimeBetweenShotsBar();
		updateColors();
	}

	public void updateFadeInFadeOutVisuals()
	{
		if (isFadeVisualOut)
		{
			if (color_current_frame_alpha != 0)
			{
				// Lerp only approaches 0, so alphas under 0.05 are snapped to 0 to let the fade
				// end.
				if (color_current_frame_alpha  < 0.05 && color_current_content_alpha < 0.05)
				{
					color_current_frame_alpha = 0;
					color_current_content_alpha = 0;
				}

				color_current_frame_alpha = Mathf.Lerp(color_current_frame_alpha, 0, fadeOutVisualsSpeed * Time.deltaTime);
				color_current_content_alpha = Mathf.Lerp(color_current_content_alpha, 0, fadeOutVisualsSpeed * Time.deltaTime);

				// After a snap the Lerp leaves 0, which clears the flag on the same call.
				if (color_current_frame_alpha <= 0 && color_current_content_alpha <= 0)
				{
					isFadeVisualOut = false;
				}

				updateColors();
			}
		}
		else if (isFadeVisualIn)
		{
			if (color_current_frame_alpha != color_frame_alpha)
			{
				// Snaps to the targets once both alphas are within 0.05 of them, so the fade-in
				// can finish.
				if ((color_current_frame_alpha - (color_frame_alpha - 0.05)) > 0 && (color_current_content_alpha - (color_frame_alpha- 0.05) > 0))
				{
					color_current_frame_alpha = color_frame_alpha;
					color_current_content_alpha = color_content_alpha;
				}

				color_current_frame_alpha = Mathf.Lerp(color_current_frame_alpha, color_frame_alpha, fadeInVisualsSpeed * Time.deltaTime);
				color_current_content_alpha = Mathf.Lerp(color_current_content_alpha, color_content_alpha, fadeInVisualsSpeed * Time.deltaTime);

				if (color_current_frame_alpha >= color_frame_alpha && color_current_content_alpha >= color_content_alpha)
				{
					isFadeVisualIn = false;
				}
				updateColors();
			}
		}
	}

	/// <summary>
	/// Only the alpha of each sprite changes; the RGB each sprite already has is kept.
	/// </summary>
	public void updateColors() // updates transparency alpha. should be called if objects are initialized and if ClientSettings.IS_SHOW_WEAPON_HUD is changed.
	{
		if (ClientSettings.IS_SHOW_WEAPON_HUD)
		{
			color_frame.a = color_current_frame_alpha;
			color_ammoSlot_full.a = color_current_content_alpha;
			color_ammoSlot_recharging.a = color_current_content_alpha;
			color_ammoSlot_empty.a = color_current_content_alpha;

			color_timeBetweenShotsBar_full.a = color_current_content_alpha;
			color_timeBetweenShotsBar_recharging.a = color_current_content_alpha;

			color_noWeapon_redBar.a = color_content_alpha;
		}
		else
		{
			color_frame.a = 0;
			color_ammoSlot_full.a = 0;
			color_ammoSlot_recharging.a = 0;
			color_ammoSlot_empty.a = 0;

			color_timeBetweenShotsBar_full.a = 0;
			color_timeBetweenShotsBar_recharging.a = 0;

			color_noWeapon_redBar.a = 0;
		}

		//update frame color:
		tempColor = rectangleSprite_backgroundFrame.spriteRenderer.color;
		tempColor.a = color_frame.a;
		rectangleSprite_backgroundFrame.spriteRenderer.color = tempColor;

		//update timebetweenShotsbar color:
		tempColor = rectangleSprite_timeBetweenShotsBar.spriteRenderer.color;
		// The bar takes the shared content alpha whether it is drawn full, recharging or red.
		tempColor.a = color_timeBetweenShotsBar_full.a;
		rectangleSprite_timeBetweenShotsBar.spriteRenderer.color = tempColor;

		//update ammo color:
		for (int i = 0; i < list_rectangleSprites_ammoSlots.Count; i++)
		{
			tempColor = list_rectangleSprites_ammoSlots[i].spriteRenderer.color;
			// All slots take one alpha, whatever their fill state.
			tempColor.a = color_ammoSlot_full.a;
			list_rectangleSprites_ammoSlots[i].spriteRenderer.color = tempColor;
		}
	}

	public void setFadeVisualOut()
	{
		isFadeVisualOut = true;
		// Fade flags are exclusive; setting one clears the other.
		isFadeVisualIn = false;
	}

	public void setFadeVisualIn()
	{
		isFadeVisualIn = true;
		isFadeVisualOut = false;

		weaponFixture.time_elapsed_no_cooldowns_and_not_hovered_by_cursor = 0;// this is to keep the cooldown longer in visual updates.
	}

	public void setShowVisualInstant()
	{
		// Jumps to full and stops any fade only when both alphas differ from their targets; the
		// fixture's counter below resets in every case.
		if (color_current_frame_alpha != color_frame_alpha && color_current_content_alpha != color_content_alpha)
		{
			isFadeVisualOut = false;
			isFadeVisualIn = false;

			color_current_frame_alpha = color_frame_alpha;
			color_current_content_alpha = color_content_alpha;
			updateColors();
		}

		weaponFixture.time_elapsed_no_cooldowns_and_not_hovered_by_cursor = 0;// this is to keep the cooldown longer in visual updates.
	}

	public void setHideVisualInstant()
	{
		// Fade flags are left as they are, so a running fade-in continues from 0.
		color_current_frame_alpha = 0;
		color_current_content_alpha = 0;
		updateColors();
	}

	public void setBackgroundFrame()
	{
		// Each pooled sprite is parented to this panel, aligned to it and activated before use.
		GameObject go = ObjectPooler.SharedInstance.GetPooledObject("RectangleSprite");
		go.transform.SetParent(transform);
		go.transform.position = transform.position;
		go.transform.rotation = transform.rotation;
		go.SetActive(true);
		rectangleSprite_backgroundFrame = go.GetComponent<RectangleSprite>();

		rectangleSprite_backgroundFrame.transform.localScale = new Vector3( frameWidth, frameHeight, 1);
		rectangleSprite_backgroundFrame.spriteRenderer.color = color_frame;
		rectangleSprite_backgroundFrame.spriteRenderer.sortingOrder = sortingOrder_backgroundFrame;
	}

	public void setTimeBetweenShotsBar()
	{
		GameObject go = ObjectPooler.SharedInstance.GetPooledObject("RectangleSprite");
		go.transform.SetParent(transform);
		go.transform.position = transform.position;
		go.transform.rotation = transform.rotation;
		go.SetActive(true);
		rectangleSprite_timeBetweenShotsBar = go.GetComponent<RectangleSprite>();

		// this must the same as updateTimeBetweenShotsBar()!
		setTimeBetweenShotsBarPositionAndSize(false);
		rectangleSprite_timeBetweenShotsBar.spriteRenderer.color = color_timeBetweenShotsBar_full;
		rectangleSprite_timeBetweenShotsBar.spriteRenderer.sortingOrder = sortingOrder_timeBetweenShotsBar;
	}

	/// <summary>
	/// Fill mode is used when the weapon has no magazine: height 19 * 2 + 4 = 42 = 50 - 2 * 4,
	/// centred at y 0, so the red bar covers the whole inner frame. Otherwise the bar returns to
	/// the bottom row at -11.5 px with its full color.
	/// </summary>
	public void setTimeBetweenShotsBarPositionAndSize(bool isFill)
	{
		if (isFill)
		{
			rectangleSprite_timeBetweenShotsBar.transform.localPosition = new Vector3(rectangleSprite_timeBetweenShotsBar.transform.localPosition.x, 0, rectangleSprite_timeBetweenShotsBar.transform.localPosition.z);
			rectangleSprite_timeBetweenShotsBar.transform.localScale = new Vector3(frameContentMaxWidth, (timeBetweenShotsBarHeigth*2) + 4, 1);
			rectangleSprite_timeBetweenShotsBar.spriteRenderer.color = color_noWeapon_redBar;
		}
		else
		{
			rectangleSprite_timeBetweenShotsBar.transform.localPosition = new Vector3(rectangleSprite_timeBetweenShotsBar.transform.localPosition.x, ((-frameHeight / 2f / PPM) + (timeBetweenShotsBarHeigth / 2 / PPM) + (frameBorder / PPM)), rectangleSprite_timeBetweenShotsBar.transform.localPosition.z);
			rectangleSprite_timeBetweenShotsBar.transform.localScale = new Vector3(frameContentMaxWidth, timeBetweenShotsBarHeigth, 1);
			rectangleSprite_timeBetweenShotsBar.spriteRenderer.color = color_timeBetweenShotsBar_full;
		}
	}

	public void setAmmoSlots(short maxAmmo)
	{
		// create ammo Slots:
		if (maxAmmo == 0)
		{

			Debug.Log("setTimeBetweenShotsBarPositionAndSize(true); " + maxAmmo);
			setTimeBetweenShotsBarPositionAndSize(true);
		}
		else
		{
			Debug.Log("setTimeBetweenShotsBarPositionAndSize(false); " + maxAmmo);
			setTimeBetweenShotsBarPositionAndSize(false);
		}

		// Example: maxAmmo 4 gives (120 - 3 * 5) / 4 = 26.25 px per slot, with 5 px gaps filling
		// the inner width.
		ammoSlotWidth = (frameContentMaxWidth - ((maxAmmo - 1) * spaceBetweenAmmoSlots)) / maxAmmo;
		ammoSlotPositionY = (frameHeight / 2f / PPM) - (ammoSlotsHeight / 2f / PPM) - (frameBorder / PPM);
		// Extra slots are removed from the end down to index maxAmmo; maxAmmo 0 removes all of
		// them.
		if (maxAmmo < list_rectangleSprites_ammoSlots.Count) // too many ammo slots:
		{
			for (int i = list_rectangleSprites_ammoSlots.Count - 1; i >= maxAmmo; i--) 
			{
				list_rectangleSprites_ammoSlots[i].removeObject();
				list_rectangleSprites_ammoSlots.Remove(list_rectangleSprites_ammoSlots[i]);
			}
		}
		else if (maxAmmo > list_rectangleSprites_ammoSlots.Count) // not enough ammo slots:
		{
			// i holds the number of missing slots and j counts those created.
			for (int i = maxAmmo - list_rectangleSprites_ammoSlots.Count, j = 0; j < i; j++)
			{
				GameObject go = ObjectPooler.SharedInstance.GetPooledObject("RectangleSprite");
				go.transform.SetParent(transform);
				go.transform.position = transform.position;
				go.transform.rotation = transform.rotation;
				go.transform.localScale = new Vector3(ammoSlotWidth, ammoSlotsHeight, 1);
				go.SetActive(true);
				go.GetComponent<RectangleSprite>().spriteRenderer.sortingOrder = sortingOrder_ammoSlots;
				list_rectangleSprites_ammoSlots.Add(go.GetComponent<RectangleSprite>());
			}
		}

		// Every slot is repositioned because the slot width may have changed.
		for (int i = 0; i < list_rectangleSprites_ammoSlots.Count; i++)
		{
			resetAmmoSlotScaleAndPosition(list_rectangleSprites_ammoSlots[i], i);
		}

		// The panel ends hidden and appears only after a show or fade-in call.
		setHideVisualInstant();
	}

	public void update()
	{
		updateTimeBetweenShotsBar();
		updateAmmoBars();
	}

	public void updateAmmoBars()
	{
		// Slots below ammoInMagazine are drawn full, the slot at that index shows recharge
		// progress or empty, and slots above it are drawn empty.
		if (weaponFixture.isRechargingAmmo || isNeedUpdateAmmoBars)
		{
			for (int i = 0; i < list_rectangleSprites_ammoSlots.Count; i++)
			{
				if (i < weaponFixture.ammoInMagazine)
				{
					resetAmmoSlotScaleAndPosition(list_rectangleSprites_ammoSlots[i], i);
					list_rectangleSprites_ammoSlots[i].spriteRenderer.color = color_ammoSlot_full;
				}
				else if (i == weaponFixture.ammoInMagazine)
				{
					if (weaponFixture.isRechargingAmmo)
					{
						list_rectangleSprites_ammoSlots[i].spriteRenderer.color = color_ammoSlot_recharging;
						// A zero recharge time draws the slot at full width without dividing.
						if (weaponFixture.time_rechargeAmmoSetting == 0) // remove divide by 0 for when reload is 0, so we can use 0 for no timer
						{
							list_rectangleSprites_ammoSlots[i].transform.localScale = new Vector3(ammoSlotWidth / 1, ammoSlotsHeight, 1);
							list_rectangleSprites_ammoSlots[i].transform.localPosition = new Vector3((-((frameContentMaxWidth - ammoSlotWidth) / 2f / PPM) + ((ammoSlotWidth + spaceBetweenAmmoSlots) * i / PPM)) - (ammoSlotWidth / PPM / 2f) + (ammoSlotWidth / PPM / 1 / 2), ammoSlotPositionY);
						}
						else
						{
							// Width is ammoSlotWidth * elapsed / total, and the position keeps the
							// left edge fixed. Example: total 2 s and elapsed 0.5 s give 26.25 / 4
							// = 6.5625 px, centred 13.125 - 3.28 px left of the slot centre.
							list_rectangleSprites_ammoSlots[i].transform.localScale = new Vector3(ammoSlotWidth / (weaponFixture.time_rechargeAmmoSetting / weaponFixture.elapsedTime_rechargeAmmo), ammoSlotsHeight, 1);
							list_rectangleSprites_ammoSlots[i].transform.localPosition = new Vector3((-((frameContentMaxWidth - ammoSlotWidth) / 2f / PPM) + ((ammoSlotWidth + spaceBetweenAmmoSlots) * i / PPM)) - (ammoSlotWidth / PPM /2f) + (ammoSlotWidth / PPM / (weaponFixture.time_rechargeAmmoSetting / weaponFixture.elapsedTime_rechargeAmmo) / 2), ammoSlotPositionY);
						}

					}
					else
					{
						list_rectangleSprites_ammoSlots[i].spriteRenderer.color = color_ammoSlot_empty;
						resetAmmoSlotScaleAndPosition(list_rectangleSprites_ammoSlots[i], i);
					}
				}
				else if (i > weaponFixture.ammoInMagazine)
				{
					resetAmmoSlotScaleAndPosition(list_rectangleSprites_ammoSlots[i], i);
					list_rectangleSprites_ammoSlots[i].spriteRenderer.color = color_ammoSlot_empty;
				}
			}
		}

		if (weaponFixture.isRechargingAmmo)
		{
			isNeedUpdateAmmoBars = true;
		}
		else if (isNeedUpdateAmmoBars)
		{
			isNeedUpdateAmmoBars = false;
		}
	}
	public void setIsNeedUpdateAmmoBars(bool isNeedUpdateAmmoBars)
	{
		this.isNeedUpdateAmmoBars = isNeedUpdateAmmoBars;
	}

	/// <summary>
	/// Works on the list entry at index i. Slot centre x = -(120 - w) / 2 + (w + 5) * i px; with w
	/// 26.25, slot 0 is at -46.875 px and slot 3 at 46.875 px, so the row is centred.
	/// </summary>
	public void resetAmmoSlotScaleAndPosition(RectangleSprite rectSprite, int i) // called by multiple functions
	{
		list_rectangleSprites_ammoSlots[i].transform.localScale = new Vector3(ammoSlotWidth, ammoSlotsHeight, 1);
		list_rectangleSprites_ammoSlots[i].transform.localPosition = new Vector3(-((frameContentMaxWidth - ammoSlotWidth) / 2f / PPM) + ((ammoSlotWidth + spaceBetweenAmmoSlots) * i / PPM), ammoSlotPositionY, list_rectangleSprites_ammoSlots[i].transform.localPosition.z);
	}

	public void updateTimeBetweenShotsBar()
	{
		if(weaponFixture.isCooldownBetweenShots)
		{
			// A zero cooldown setting returns before the divisions below.
			if (weaponFixture.time_betweenShotsSetting == 0)
				return;

			rectangleSprite_timeBetweenShotsBar.spriteRenderer.color = color_timeBetweenShotsBar_recharging;
			// Width is 120 * elapsed / total, growing from the left edge. Example: total 1 s and
			// elapsed 0.25 s give 30 px centred at -60 + 15 = -45 px.
			rectangleSprite_timeBetweenShotsBar.transform.localScale = new Vector3((frameContentMaxWidth/(weaponFixture.time_betweenShotsSetting / weaponFixture.elapsedTime_betweenShots)) , timeBetweenShotsBarHeigth, 1);
			rectangleSprite_timeBetweenShotsBar.transform.localPosition = new Vector3((-(frameContentMaxWidth / PPM / 2)) + (frameContentMaxWidth / PPM / (weaponFixture.time_betweenShotsSetting / weaponFixture.elapsedTime_betweenShots) / 2), rectangleSprite_timeBetweenShotsBar.transform.localPosition.y);
			isNeedUpdateTimeBetweenShotsBar = true;
		}
		else if (isNeedUpdateTimeBetweenShotsBar)
		{
			// After the cooldown ends, restores the full-width white bar at centre x 0.
			rectangleSprite_timeBetweenShotsBar.spriteRenderer.color = color_timeBetweenShotsBar_full;
			rectangleSprite_timeBetweenShotsBar.transform.localScale = new Vector3(frameContentMaxWidth, timeBetweenShotsBarHeigth, 1);
			rectangleSprite_timeBetweenShotsBar.transform.localPosition = new Vector3(0, rectangleSprite_timeBetweenShotsBar.transform.localPosition.y);
			isNeedUpdateTimeBetweenShotsBar = false;
		}
	}

	public void setShowUI(bool isShow)
	{
		// Reapplies colors from the current alphas and the HUD setting.
		updateColors();
	}
	
	public void destroyObject()
	{
		// Each sprite is null-checked before removeObject is called, then the list is emptied and
		// the panel itself destroyed.
		if(rectangleSprite_backgroundFrame != null)
			rectangleSprite_backgroundFrame.removeObject();

		if (rectangleSprite_timeBetweenShotsBar != null)
			rectangleSprite_timeBetweenShotsBar.removeObject();

		for (int i = 0; i < list_rectangleSprites_ammoSlots.Count; i++)
		{
			if (list_rectangleSprites_ammoSlots[i] != null)
				list_rectangleSprites_ammoSlots[i].removeObject();
		}
		list_rectangleSprites_ammoSlots.Clear();

		Destroy(gameObject);
	}

	public void hideUIOnGameEnd()
	{
		// Game end tears down the whole panel.
		destroyObject();
	}
}
