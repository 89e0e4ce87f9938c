/*
 * Builds the base settings for the "no weapon" slot: sprite names for the empty-slot art, zero
 * barrel lengths, one-second change-in and change-out times, no pickup, and zero values for every
 * adjustable number it assigns.
 */
using System;
using Mirror;
using UnityEngine;

[Serializable]
public struct Struct_Settings_Weapon_NoWeapon
{
  public Struct_Settings_Weapon baseSettings;

  //CONSTRUCTOR
  public Struct_Settings_Weapon_NoWeapon(bool isDefaultSettings)
  {
    this.baseSettings = new Struct_Settings_Weapon();
    this.baseSettings.sprite_file_name_top_mounted_weapon_base = "weapon_noWeapon_top_base";
    this.baseSettings.sprite_file_name_top_mounted_weapon_barrel = "weapon_noWeapon_top_barrel";
    this.baseSettings.sprite_file_name_side_mounted_weapon_base = "weapon_noWeapon_side_base";
    this.baseSettings.sprite_file_name_side_mounted_weapon_barrel = "weapon_noWeapon_side_barrel";
    this.baseSettings.weapon_barrel_length_side = 0f;
    this.baseSettings.weapon_barrel_length_top = 0f;
    this.baseSettings.weaponSprite_base_and_barrel_position_offset_sideMounted = new Vector2(-0.6562f,0f);
    this.baseSettings.weaponSprite_base_and_barrel_position_offset_topMounted = new Vector2(0f,0f);
    this.baseSettings.changeWeapon_time_in = 1f;
    this.baseSettings.changeWeapon_time_out = 1f;
    this.baseSettings.is_weapon_item_pickup = false;
    // Each adjustable setting is built with three zero arguments, so these numeric settings are
    // zero in every slot.
    this.baseSettings.magazine_capacity = new AdjustableGameSetting_Byte(0,0,0);
    this.baseSettings.recharge_ammo_time = new AdjustableGameSetting_Float(0,0,0);
    this.baseSettings.time_between_shots = new AdjustableGameSetting_Float(0,0,0);
    this.baseSettings.aimCone_angle_in_degrees = new AdjustableGameSetting_Short(0,0,0);
  }

}
