using UnityEngine;

/// <summary>
/// The ball prefabs of __GameSettings beside the fireball: the ice, electric, earth, light and
/// shadow balls with the parts their scripts look up, and what they instantiate (the ice explosion
/// with its frost area and ice cube, the earth explosion, small wall, taunt and special wall).
/// </summary>
public static class SpellPrefabs {
	public static void Build(GameSettingsScript settings, GameObject holder) {
		Ball(settings.iceBall);
		GameObject explosion = Scenes.Prefab("iceBallExplosion", holder);
		SphereCollider area = explosion.AddComponent<SphereCollider>();
		area.isTrigger = true;
		area.radius = 5;
		Scenes.Make("Particles", explosion).AddComponent<ParticleSystem>();
		Scenes.Make("Particles2", explosion).AddComponent<ParticleSystem>();
		IceBallExplosionScript ice = explosion.AddComponent<IceBallExplosionScript>();
		ice.frost_duration = 2;
		ice.frost_area = Scenes.Prop(Scenes.Prefab("frost_area", holder), 3);
		ice.frost_area.AddComponent<FrostAreaScript>();
		ice.IceCube = Scenes.Prop(Scenes.Prefab("ice_cube", holder), 1);
		ice.IceCube.AddComponent<IceCubeScript>();
		settings.iceBall.AddComponent<IceBallScript>().explosion = explosion;

		Ball(settings.energyBall).AddComponent<EnergyBallScript>();
		Ball(settings.lightBall).AddComponent<LightBallScript>();
		Ball(settings.shadowBall).AddComponent<ShadowBallScript>();

		GameObject earth = Ball(settings.earthBall);
		Scenes.Make("particles", earth).AddComponent<ParticleSystem>();
		EarthBallScript rock = earth.AddComponent<EarthBallScript>();
		rock.clip_hit = new AudioClip[] { new AudioClip(), new AudioClip() };
		// Every pooled ball builds its own special wall.
		rock.original = true;
		rock.wall = Scenes.Prop(Scenes.Prefab("small_wall", holder), 2);
		rock.wall.AddComponent<SmallWallScript>();
		rock.small_taunt = Scenes.Prefab("small_taunt", holder);
		rock.small_taunt.AddComponent<TrapScript>();
		rock.explosion = Scenes.Prefab("earthBallExplosion", holder);
		rock.explosion.AddComponent<SphereCollider>().isTrigger = true;
		Scenes.Make("particles_explosion", rock.explosion).AddComponent<ParticleSystem>();
		EarthBallExplosionScript blast = rock.explosion.AddComponent<EarthBallExplosionScript>();
		blast.wall = rock.wall;
		blast.trap_taunt = rock.small_taunt;
		// A ridge rising from under the ground ahead of the arm, as a child: EarthSpecialScript hides
		// its parent.
		rock.special_spell = Scenes.Prefab("earth_special", holder);
		GameObject wall = Scenes.Make("wall", rock.special_spell);
		wall.transform.localPosition = new Vector3(0, -4.5f, 20);
		wall.AddComponent<MeshRenderer>();
		BoxCollider box = wall.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(4, 5, 40);
		wall.AddComponent<EarthSpecialScript>();
	}

	/// <summary>A ball flies as a trigger, with its body, trail and explosion particles.</summary>
	static GameObject Ball(GameObject ball) {
		ball.AddComponent<SphereCollider>().isTrigger = true;
		Scenes.Make("Sphere", ball).AddComponent<MeshRenderer>();
		Scenes.Make("Trail", ball).AddComponent<TrailRenderer>();
		Scenes.Make("particles_explosion", ball).AddComponent<ParticleSystem>();
		return ball;
	}
}
