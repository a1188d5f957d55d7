/*
 * Builds in code the prefabs that the game's managers and level scripts expect, with art replaced
 * by plain meshes and blank sprites. Each prefab starts from EngineHost.MakePrefab and gets
 * components through Make.Add, whose lambda sets the component's fields. DataManagerPrefab gathers
 * the structure prefabs, sprites, terrain and sky into the DataManager. Structures builds the
 * fourteen structure prefabs in the index order the game reads them by. Simple, Spell, Unit and
 * Squad cover the shapes that repeat. Mortar, CommandTower, ForceField and Barricade add the tags,
 * colliders and child references their scripts look up.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The prefabs the game instantiates, with the components, children, tags and field values its
    /// code looks up; boxes and blank placeholders stand for the art.
    /// </summary>
    public static class Prefabs
    {
        public static GameObject GameManagerPrefab()
        {
            GameObject prefab = EngineHost.MakePrefab("GameManager");
            // GameManager's scene handler calls AdMobManager.Instance, so both components sit on
            // this one object.
            prefab.AddComponent<GameManager>();
            prefab.AddComponent<AdMobManager>();
            return prefab;
        }

        public static GameObject DataManagerPrefab()
        {
            GameObject prefab = EngineHost.MakePrefab("DataManager");
            Make.Add<DataManager>(prefab, d =>
            {
                d.Structures = Structures();
                // Fourteen sprites, one for each of the fourteen entries Structures returns.
                d.ImagesOfCards = Make.Sprites(14);
                d.ThumbnailOfLevels = Make.Sprites(11);
                // These are indices into the Structures array. By the order there, 2 (command
                // tower), 6 (commander) and 9 (berserker) are left out of the intro list.
                d.StructuresForIntroListOfCards = new[] { 0, 1, 3, 4, 5, 7, 8, 10, 11, 12, 13 };
                d.TerrainDataOfLevel = Terrain();
                d.SkyForTerrain = Sky();
            });
            prefab.AddComponent<LocalSettings>();
            prefab.AddComponent<LanguageManager>();
            return prefab;
        }

        public static GameObject MusicManagerPrefab()
        {
            GameObject prefab = EngineHost.MakePrefab("MusicManager");
            Make.Add<AudioSource>(prefab, a => a.clip = Make.Clip("Music"));
            // The music clip stays on the root's AudioSource, which MusicManager.Awake finds with
            // GetComponent. Effects get this separate child source.
            AudioSource effects = Make.Object("Effects", prefab.transform).AddComponent<AudioSource>();
            Make.Add<MusicManager>(prefab, m =>
            {
                m.EffectsSource = effects;
                m.EffectSounds = new[] { Make.Clip("Click"), Make.Clip("Click2"), Make.Clip("PlatformTap") };
                // This is the same clip as EffectSounds[0], so PlayOneShot(0) and
                // PlayClickEffectSound sound alike. Click2EffectSound is likewise EffectSounds[1].
                m.ClickEffectSound = m.EffectSounds[0];
                m.Click2EffectSound = m.EffectSounds[1];
            });
            return prefab;
        }

        public static GameObject Particles(string name)
        {
            GameObject prefab = EngineHost.MakePrefab(name);
            prefab.AddComponent<ParticleSystem>();
            return prefab;
        }

        /// <summary>
        /// In DataManager.Structures order: mortar, generator, command tower, force field, soldier,
        /// barricade, commander, squad, berserker squad, berserker, obstacle, frost, meteor, nuller.
        /// </summary>
        public static GameObject[] Structures()
        {
            // The position of each prefab is its structure index. StructuresForIntroListOfCards
            // and the fourteen card images rely on this order, so new entries belong at the end.
            return new[]
            {
                Mortar(), Simple<PowerStationBehaviour>("Generator"), CommandTower(), ForceField(), Unit<Soldier1>("Soldier"),
                Barricade(), Unit<Soldier2>("Commander"), Squad("Soldiers"), Squad("Berserkers"), Unit<Soldier3>("Berserker"),
                Simple<ObstacleScript>("Obstacle"), Spell<FrostBombScript>("Frost"), Spell<DematerializerScript>("Meteor"), Spell<NullerScript>("Nuller")
            };
        }

        private static GameObject Simple<T>(string name) where T : Component
        {
            GameObject prefab = EngineHost.MakePrefab(name);
            Make.Mesh("Mesh", prefab.transform, Vector3.zero);
            prefab.AddComponent<T>();
            return prefab;
        }

        private static GameObject Spell<T>(string name) where T : Component
        {
            // A spell is a Simple prefab with an extra AudioSource for its own sound.
            GameObject prefab = Simple<T>(name);
            prefab.AddComponent<AudioSource>();
            return prefab;
        }

        private static GameObject Mortar()
        {
            GameObject prefab = EngineHost.MakePrefab("Mortar");
            prefab.tag = "Mortar";
            foreach (string part in new[] { "Barrel", "Stand" })
            {
                GameObject piece = Make.Mesh(part, prefab.transform, new Vector3(0, 0.3f, 0));
                // Each piece of the mortar gets a collider that starts disabled.
                Make.Add<MeshCollider>(piece, c => { c.size = new Vector3(0.3f, 0.3f, 0.3f); c.enabled = false; });
            }
            Make.Add<MortarScript>(prefab, m => { m.LaunchSound = Make.Clip("Launch"); m.MortarProjectile = Projectile(); });
            return prefab;
        }

        private static GameObject Projectile()
        {
            GameObject prefab = EngineHost.MakePrefab("MortarProjectile");
            prefab.AddComponent<Rigidbody>();
            Make.Add<BoxCollider>(prefab, c => c.size = new Vector3(0.2f, 0.2f, 0.2f));
            prefab.AddComponent<AudioSource>();
            Make.Mesh("Capsule", prefab.transform, Vector3.zero);
            Make.Add<Projectile1Script>(prefab, p =>
            {
                p.ExplosionPrefab = Particles("Explosion");
                p.ExplosionSounds = new[] { Make.Clip("Explosion") };
                p.AngleOfShoot = 30;
            });
            return prefab;
        }

        private static GameObject CommandTower()
        {
            GameObject prefab = EngineHost.MakePrefab("CommandTower");
            prefab.tag = "CommandTower";
            // The box rises from the ground: its centre at 0.6 with a height of 1.2 spans 0 to
            // 1.2.
            Make.Add<BoxCollider>(prefab, c => { c.center = new Vector3(0, 0.6f, 0); c.size = new Vector3(0.8f, 1.2f, 0.8f); });
            MeshRenderer towerBase = Make.Mesh("Base", prefab.transform, Vector3.zero, 2).GetComponent<MeshRenderer>();
            Renderer[] parts = new Renderer[4];
            for (int i = 0; i < parts.Length; i++)
            {
                // The parts are stacked 0.3 apart, so Part0 sits at 0 and Part3 sits at 0.9.
                parts[i] = Make.Mesh("Part" + i, prefab.transform, new Vector3(0, 0.3f * i, 0)).GetComponent<MeshRenderer>();
            }
            // Eleven objects, Number0 to Number10, made as separate prefabs rather than children
            // of the tower.
            GameObject[] numbers = new GameObject[11];
            for (int i = 0; i < numbers.Length; i++)
            {
                numbers[i] = EngineHost.MakePrefab("Number" + i);
                numbers[i].AddComponent<MeshRenderer>();
            }
            Make.Add<CommandBaseScript>(prefab, t =>
            {
                t.Numbers = numbers;
                t.Base = towerBase;
                t.MaterialsToChange = parts;
                // The player's tower is coloured blue (0, 0, 1) and the AI's tower red (1, 0, 0).
                t.MaterialForPlayerCommandTower = Make.Material(new Color(0, 0, 1));
                t.MaterialForAICommandTower = Make.Material(new Color(1, 0, 0));
                t.ColorOfParticle = Color.white;
                t.MaterialForNumbers = Make.Material(Color.white);
            });
            return prefab;
        }

        private static GameObject ForceField()
        {
            GameObject prefab = EngineHost.MakePrefab("ForceField");
            prefab.tag = "ProtectiveFieldGenerator";
            // This trigger box is centred 1 unit up and is larger than the platform box used in
            // the level maker.
            Make.Add<BoxCollider>(prefab, c => { c.center = new Vector3(0, 1f, 0); c.size = new Vector3(1.6f, 2.5f, 1.4f); c.isTrigger = true; });
            Make.Mesh("Field", prefab.transform, Vector3.zero);
            prefab.AddComponent<ForceFieldScript>();
            return prefab;
        }

        private static GameObject Barricade()
        {
            GameObject prefab = EngineHost.MakePrefab("Barricade");
            prefab.tag = "Barricade";
            Make.Add<BoxCollider>(prefab, c => { c.size = new Vector3(1f, 0.6f, 1f); c.isTrigger = true; });
            GameObject normal = Make.Mesh("NormalState", prefab.transform, Vector3.zero);
            // The destroyed mesh starts inactive. BarricadeScript holds both states and switches
            // between them.
            GameObject destroyed = Make.Inactive(Make.Mesh("DestroyedState", prefab.transform, Vector3.zero));
            Make.Add<BarricadeScript>(prefab, b => { b.NormalState = normal; b.DestroyedState = destroyed; });
            return prefab;
        }

        private static GameObject Unit<T>(string name) where T : ParentSoldier
        {
            GameObject prefab = EngineHost.MakePrefab(name);
            // All three single units share the "Soldier" tag; the concrete ParentSoldier type
            // tells them apart.
            prefab.tag = "Soldier";
            Make.Object("Body", prefab.transform).AddComponent<Animator>();
            // Movement starts switched off.
            Make.Add<MotionOfUnitScript>(prefab, m => m.enabled = false);
            prefab.AddComponent<T>();
            return prefab;
        }

        private static GameObject Squad(string name)
        {
            GameObject prefab = EngineHost.MakePrefab(name);
            prefab.tag = "SoldiersGroupManager";
            Make.Add<MotionOfUnitScript>(prefab, m => m.enabled = false);
            // Five slots: the centre and four corners, each 0.3 away along x and z.
            Make.Add<SoldiersGroupManager>(prefab, s => s.PositionData = new[]
            {
                new Vector3(0, 0, 0), new Vector3(0.3f, 0, 0.3f), new Vector3(-0.3f, 0, 0.3f), new Vector3(0.3f, 0, -0.3f), new Vector3(-0.3f, 0, -0.3f)
            });
            return prefab;
        }

        /// <summary>
        /// Ten meshes, the count the terrain of level 6 gets its materials for.
        /// </summary>
        private static GameObject Terrain()
        {
            GameObject prefab = EngineHost.MakePrefab("Terrain");
            for (int i = 0; i < 10; i++)
            {
                // Children Mesh0 to Mesh9, all placed at the origin.
                Make.Mesh("Mesh" + i, prefab.transform, Vector3.zero);
            }
            return prefab;
        }

        private static GameObject Sky()
        {
            GameObject prefab = EngineHost.MakePrefab("Sky");
            Make.Add<MeshRenderer>(prefab, r => r.material = Make.Material(Color.white));
            return prefab;
        }

        public static GameObject LoadingScreen()
        {
            GameObject prefab = EngineHost.MakePrefab("LoadingScreen");
            prefab.AddComponent<RectTransform>();
            Make.Image("Background", prefab.transform, 640, 360, 1280, 720);
            Text text = Make.Text("LoadingText", prefab.transform, 640, 360, 600, 60);
            // The script receives the Text component itself, not its GameObject.
            Make.Add<LoadingScreenScript>(prefab, l => l.LoadingText = text);
            return prefab;
        }
    }
}
