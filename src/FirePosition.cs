/*
 * Per-weapon placements on the player: FirePosition is the muzzle's local position, in front of
 * the player and outside its collider, where GameControl fires each round from; WeaponTransform
 * is the weapon joint's local position and rotation that PlayerControl.SetWeapon sets.
 */
using UnityEngine;

public class FirePosition
{
	public Vector3 PistolPos	= new Vector3(0.15f, 1.0f, 0.8f);
	public Vector3 ShotgunPos	= new Vector3(0.15f, 1.0f, 1.1f);
	public Vector3 AK47Pos		= new Vector3(0.15f, 1.0f, 1.1f);
	public Vector3 M4Pos		= new Vector3(0.15f, 1.0f, 1.1f);
	public Vector3 UZIPos		= new Vector3(0.15f, 1.0f, 0.9f);
	public Vector3 RiflePos		= new Vector3(0.15f, 1.0f, 1.2f);
	public Vector3 SniperPos	= new Vector3(0.15f, 1.0f, 1.3f);
}

public class WeaponTransform
{
	public Vector3 PistolPos	= new Vector3(0.15f, 1.0f, 0.3f);
	public Vector3 PistolRot	= new Vector3(0f, 0f, 0f);
	public Vector3 ShotgunPos	= new Vector3(0.15f, 1.0f, 0.2f);
	public Vector3 ShotgunRot	= new Vector3(0f, 0f, 0f);
	public Vector3 AK47Pos		= new Vector3(0.15f, 1.0f, 0.2f);
	public Vector3 AK47Rot		= new Vector3(0f, 0f, 0f);
	public Vector3 M4Pos		= new Vector3(0.15f, 1.0f, 0.2f);
	public Vector3 M4Rot		= new Vector3(0f, 0f, 0f);
	public Vector3 UZIPos		= new Vector3(0.15f, 1.0f, 0.3f);
	public Vector3 UZIRot		= new Vector3(0f, 0f, 0f);
	public Vector3 RiflePos		= new Vector3(0.15f, 1.0f, 0.2f);
	public Vector3 RifleRot		= new Vector3(0f, 0f, 0f);
	public Vector3 SniperPos	= new Vector3(0.15f, 1.0f, 0.2f);
	public Vector3 SniperRot	= new Vector3(0f, 0f, 0f);
}
