/*
 * Animates a tank model in two menu scenes; in any other scene Update does nothing. In the lobby,
 * a coroutine that restarts itself keeps changing randomDirection, and each frame Update reads it
 * and turns every turret and gun toward it through VisualRuntime. In the logbook, the first Update
 * rebuilds the model and adds MeshRuntime and ColorRuntime. After that, each time waitTime runs
 * out, the tank gets random parts through MeshRuntime and random colours and a texture through
 * ColorRuntime. Awake adds a MeshRuntime in one particular editor scene, plus an on-screen editor
 * when a TanksPlugin flag is set.
 */
using RoR2;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TanksMod.Modules.Components.User;
using System;

namespace TanksMod.Modules.Components
{
    internal class CheeseModelHandler : MonoBehaviour
    {
        private CharacterModel characterModel;
        private BasicTank.ComponentsHandler handler;
        private BasicTank.MeshRuntime mesh;
        private ColorRuntime color;
        private BasicTank.VisualRuntime visual;

        /// <summary>
        /// Seconds left before the next random logbook model. Each time it drops below zero it is
        /// reset to staticWaitTime.
        /// </summary>
        public float waitTime;
        private float staticWaitTime = 3f;
        /// <summary>
        /// Written only by SequencedDirection and read every lobby frame. It is an offset from each
        /// part's position, not a world point.
        /// </summary>
        private Vector3 randomDirection;

        private bool isLogbook;
        private bool isLobby;
        private bool rebuiltModel;

        private void Awake()
        {
            // Awake runs before any Start, so the MeshRuntime added here exists before other
            // components look for it.
            if(SceneManager.GetActiveScene().name == "KingEnderBrine_IDRS_Editor")
            {
                gameObject.AddComponent<BasicTank.MeshRuntime>();
                if(TanksPlugin.is_ItemDisplayPlacementHelper_Mod_Installed)
                    gameObject.AddComponent<User.OnScreenTankEditor>();
            }
        }

        private void Start()
        {
            characterModel = GetComponent<CharacterModel>();
            // The two scene checks are separate. In any other scene both flags stay false.
            if (SceneManager.GetActiveScene().name == "logbook")
            {
                isLogbook = true;
            }
            if (SceneManager.GetActiveScene().name == "lobby")
            {
                isLobby = true;
                // Only the lobby starts the direction coroutine, so randomDirection keeps its
                // default zero vector anywhere else.
                StartCoroutine(SequencedDirection());
            }
            // The first logbook change waits a full staticWaitTime (3 s) after the rebuild.
            waitTime = staticWaitTime;
        }

        private void Update()
        {
            if (isLobby)
            {
                Lobby_GenerateIdleAnimation();
            }
            if (isLogbook)
            {
                Logbook_UpdateModelOnATimer();
            }
        }

        #region Main Menu Behavior
        /// <summary>
        /// The components are fetched again every frame. mainTurret is copied from MeshRuntime each
        /// time, so a turret swapped in through MeshRuntime is aimed from the next frame on.
        /// </summary>
        private void Lobby_GenerateIdleAnimation()
        {
            handler = GetComponent<BasicTank.ComponentsHandler>();
            mesh = GetComponent<BasicTank.MeshRuntime>();
            visual = GetComponent<BasicTank.VisualRuntime>();

            visual.mainTurret = mesh.currentActiveTurret;

            Vector3 direction = randomDirection;
            AimAtTargetDirection(direction);
        }
        /// <summary>
        /// Faces transform.forward for 5–15 s. It then jumps to a random vector (x and z in
        /// −15..15, y in −1..1) and nudges it twice by up to ±0.1 per axis, then jumps to a second
        /// random vector and nudges it three times. Adding up the waits, one cycle lasts between 9
        /// s (5+0.5·3+1+0.5·3) and 24 s (15+1·3+3+1·3).
        /// </summary>
        private IEnumerator SequencedDirection()
        {
            randomDirection = transform.forward;
            yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 15f));

            randomDirection = new Vector3(UnityEngine.Random.Range(-15f, 15f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-15f, 15f));
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1f));

            randomDirection += new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f));
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1f));

            randomDirection += new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f));
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1f));

            randomDirection = new Vector3(UnityEngine.Random.Range(-15f, 15f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-15f, 15f));
            yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 3f));

            randomDirection += new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f));
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1f));

            randomDirection += new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f));
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1f));

            randomDirection += new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f));
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1f));

            // Starts a fresh copy instead of looping, so each cycle begins by facing forward
            // again. This copy ends right after starting the next.
            StartCoroutine(SequencedDirection());
        }

        /// <summary>
        /// Each part aims at its own position plus the direction, so all parts end up parallel
        /// instead of meeting at one point. Turrets turn about "Up" and pass their maxAngle on Y as
        /// the limit. Guns turn about "Right" relative to their parent and pass maxAngle on X.
        /// </summary>
        private void AimAtTargetDirection(Vector3 direction)
        {
            ChildLocator childLocator = GetComponent<ChildLocator>();
            GameObject body = childLocator.FindChild("Body").gameObject;

            // Without a main turret nothing is aimed, not even the secondary turrets or the guns.
            if (visual.mainTurret)
            {
                // A maxAngle of 360 or more passes a zero limit vector instead of the angle.
                if (visual.mainTurret.maxAngle >= 360f)
                {
                    visual.RotateTowardVectorDirection(visual.mainTurret.transform.position + direction, body, visual.mainTurret.gameObject, new Vector3(1, 0, 1), Vector3.zero, "Up", visual.mainTurret.rotateSpeed, true, false);
                }
                else
                {
                    visual.RotateTowardVectorDirection(visual.mainTurret.transform.position + direction, body, visual.mainTurret.gameObject, new Vector3(1, 0, 1), new Vector3(0, visual.mainTurret.maxAngle, 0), "Up", visual.mainTurret.rotateSpeed, true, false);
                }
                foreach (Turret t in handler.turrets.Where(t => t.type != Turret.TurretType.Main))
                {
                    if (t.type != Turret.TurretType.Main)
                    {
                        if (t.maxAngle >= 360f)
                        {
                            visual.RotateTowardVectorDirection(t.transform.position + direction, body, t.gameObject, new Vector3(1, 0, 1), Vector3.zero, "Up", t.rotateSpeed, true, false);
                        }
                        else
                        {
                            visual.RotateTowardVectorDirection(t.transform.position + direction, body, t.gameObject, new Vector3(1, 0, 1), new Vector3(0, t.maxAngle, 0), "Up", t.rotateSpeed, true, false);
                        }
                    }
                }
                foreach (Gun g in handler.guns)
                {
                    // Frozen guns keep their current rotation.
                    if (!g.freeze)
                    {
                        visual.RotateTowardVectorDirection(g.transform.position + direction, g.transform.parent.gameObject, g.gameObject, new Vector3(0, 1, 1), new Vector3(g.maxAngle, 0, 0), "Right", g.rotateSpeed, false, false);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The first call only rebuilds the model and attaches the runtimes. The components added
        /// here take over the mesh and color fields that later calls use.
        /// </summary>
        private void Logbook_UpdateModelOnATimer()
        {
            if (!rebuiltModel)
            {
                Rebuild.Modify("LogbookTankModel", this.gameObject);
                mesh = gameObject.AddComponent<BasicTank.MeshRuntime>();
                color = gameObject.AddComponent<ColorRuntime>();

                rebuiltModel = true;
            }
            else
            {
                waitTime -= Time.deltaTime;
                // With waitTime at 3 and frames of about 0.016 s, this branch fires roughly every
                // 188 frames.
                if (waitTime < 0)
                {
                    SetRandomModel();
                    SetRandomColor();
                    waitTime = staticWaitTime;
                }
            }
        }

        private void SetRandomModel()
        {
            // Integer Random.Range excludes its upper bound, so small gun ids are 0–3, cannon 0–9,
            // plow 0–4 and special 0–3. Body and turret ids cover their whole collections.
            mesh.currentSmallGunId = UnityEngine.Random.Range(0, 4);
            mesh.currentCannonId = UnityEngine.Random.Range(0, 10);
            mesh.currentPlowId = UnityEngine.Random.Range(0, 5);
            mesh.currentSpecialId = UnityEngine.Random.Range(0, 4);
            mesh.currentBodyId = UnityEngine.Random.Range(0, StaticBasicModels.hulls.Length);
            mesh.currentTurretId = UnityEngine.Random.Range(0, StaticBasicModels.turrets.Count);
            mesh.SetModel();
        }

        private void SetRandomColor()
        {
            // Picks an enum name uniformly and parses it back to the value. ColorBodyValue then
            // gives the actual colour.
            string[] bodyColorStringArray = Enum.GetNames(typeof(StaticColors.BodyColors));
            StaticColors.BodyColors bodyColor = (StaticColors.BodyColors)Enum.Parse(typeof(StaticColors.BodyColors), bodyColorStringArray[UnityEngine.Random.Range(0, bodyColorStringArray.Length)]);
            Color bodyColorValue = StaticColors.ColorBodyValue(bodyColor);
            color.currentBodyColor = bodyColorValue;

            string[] glowColorStringArray = Enum.GetNames(typeof(StaticColors.GlowColors));
            StaticColors.GlowColors glowColor = (StaticColors.GlowColors)Enum.Parse(typeof(StaticColors.GlowColors), glowColorStringArray[UnityEngine.Random.Range(0, glowColorStringArray.Length)]);
            Color glowColorValue = StaticColors.ColorGlowValue(glowColor);
            color.currentGlowColor = glowColorValue;

            // ColorRuntime.Update sees the changed values and applies them on its next frame.
            color.currentTexture = StaticTextures.textures[UnityEngine.Random.Range(0, StaticTextures.textures.Count)];
        }
    }
}
