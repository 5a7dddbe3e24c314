/*
 * Adds a tank configuration panel to the item placement HUD and applies the chosen hull, turret
 * and cannon to the MeshRuntime on the same object. Update works across several frames: it first
 * finds the HUD's right panel, then hides that panel's AnimatorParameters child and spawns the
 * editor prefab under the panel. Once the prefab exists, Update fills the three dropdowns and
 * hooks the apply button a single time. ApplyTankConfiguration copies the dropdown indices into
 * the mesh and rebuilds it, and OnDestroy removes the editor and shows the hidden panel again.
 */
using RoR2.UI;
using System.Collections.Generic;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.Modules.Components.UI;
using TMPro;
using UnityEngine;

namespace TanksMod.Modules.Components.User
{
    public class OnScreenTankEditor : MonoBehaviour
    {
        private MeshRuntime mesh;

        private Transform rightPanel;
        private GameObject animatorParameters;

        private TankParameters parameters;

        private bool updatedDropdownOptions;

        void Start()
        {
            mesh = GetComponent<MeshRuntime>();
        }

        void Update()
        {
            // Each step waits for the one before it. The right panel is found on one frame.
            // AnimatorParameters is found and the editor is spawned on a later frame. The panel is
            // hidden from the frame after that onward and is deactivated again every frame.
            if (rightPanel == null)
            {
                rightPanel = GameObject.Find("ItemPlacementHUD").transform.Find("Right Panel");
            }
            else
            {
                if (animatorParameters == null)
                {
                    animatorParameters = rightPanel.Find("AnimatorParameters").gameObject;
                }
                else
                {
                    animatorParameters.SetActive(false);
                }

                if (parameters == null) parameters = GameObject.Instantiate(Assets.tankParametersEditor, rightPanel).GetComponent<TankParameters>();
            }

            if (parameters)
            {
                // The flag ensures the option lists and the button listener are built only once.
                // Without it, a new listener would be added each frame and Apply would run once
                // for every copy.
                if (!updatedDropdownOptions)
                {

                    List<TMP_Dropdown.OptionData> hullOptions = new List<TMP_Dropdown.OptionData>();
                    // Options follow the order of the mesh lists, so a dropdown index equals that
                    // hull's or turret's position in MeshRuntime.
                    foreach (var item in mesh.hulls)
                    {
                        TMP_Dropdown.OptionData data = new TMP_Dropdown.OptionData();
                        data.text = item.name;

                        hullOptions.Add(data);
                    }

                    List<TMP_Dropdown.OptionData> turretOptions = new List<TMP_Dropdown.OptionData>();
                    foreach (var item in mesh.turrets)
                    {
                        TMP_Dropdown.OptionData data = new TMP_Dropdown.OptionData();
                        data.text = item.name;

                        turretOptions.Add(data);
                    }

                    // A cannon id is simply its position in this fixed list of twelve names, so
                    // reordering or inserting entries changes which cannon each id selects.
                    List<TMP_Dropdown.OptionData> cannonOptions = new List<TMP_Dropdown.OptionData>();
                    cannonOptions.Add(new TMP_Dropdown.OptionData() { text = "Crit Cannon" });
                    cannonOptions.Add(new TMP_Dropdown.OptionData() { text = "Howitzer Cannon" });
                    cannonOptions.Add(new TMP_Dropdown.OptionData() { text = "Knocker Cannon" });
                    cannonOptions.Add(new TMP_Dropdown.OptionData() { text = "Piercing Cannon" });
                    cannonOptions.Add(new TMP_Dropdown.OptionData() { text = "French Gun" });
                    cannonOptions.Add(new TMP_Dropdown.OptionData() { text = "Minigun" });
                    cannonOptions.Add(new TMP_Dropdown.OptionData() { text = "Basic Cannon" });
                    cannonOptions.Add(new TMP_Dropdown.OptionData() { text = "AA Cannon" });
                    cannonOptions.Add(new TMP_Dropdown.OptionData() { text = "MK.II Cannon" });
                    cannonOptions.Add(new TMP_Dropdown.OptionData() { text = "Celestial Cannon" });
                    cannonOptions.Add(new TMP_Dropdown.OptionData() { text = "Obilterator Cannon" });
                    cannonOptions.Add(new TMP_Dropdown.OptionData() { text = "Auto Cannon" });


                    parameters.hullOptions.ClearOptions();
                    parameters. hullOptions.AddOptions(hullOptions);

                    parameters.turretOptions.ClearOptions();
                    parameters.turretOptions.AddOptions(turretOptions);

                    parameters.cannonOptions.ClearOptions();
                    parameters.cannonOptions.AddOptions(cannonOptions);

                    parameters.applyButton.onClick.AddListener(delegate { ApplyTankConfiguration(); });

                    updatedDropdownOptions = true;
                }
            }
        }

        void ApplyTankConfiguration()
        {
            if (parameters)
            {
                // The ids are dropdown indices, not names. They stay valid only while the dropdown
                // options match the lists they were built from.
                mesh.currentBodyId = parameters.hullOptions.value;
                mesh.currentTurretId = parameters.turretOptions.value;
                mesh.currentCannonId = parameters.cannonOptions.value;

                mesh.ApplyModel();
            }
        }

        private void OnDestroy()
        {
            // Listeners are removed before the editor object is destroyed, and then the
            // AnimatorParameters panel that Update hid is reactivated.
            if (parameters) parameters.applyButton.onClick.RemoveAllListeners();
            if (parameters) Destroy(parameters.gameObject);
            if (animatorParameters) animatorParameters.SetActive(true);
        }
    }
}
