/*
 * Registers where item and equipment models appear on a family of tank bodies. The model is chosen
 * by name through ItemDisplays.LoadDisplay, and each placement is built with
 * ItemDisplays.CreateDisplayRule. Each rule names an attach point by a child name string: a
 * per-tank "_Hull" or "_Turret" part, a weapon part such as "MachineGun", or a shared point such
 * as "BodyLerp". Rules for one item key are wrapped by
 * ItemDisplays.CreateDisplayRuleGroupWithRules and appended to the list that the ItemDisplaysBase
 * override receives. No state is kept between calls, so the result depends only on which groups
 * the override appends.
 */
using System.Collections.Generic;
using UnityEngine;
using RoR2;
using RoR2.ContentManagement;

namespace TanksMod.Modules.Characters
{
    /// <summary>
    /// Holds no fields and overrides only SetItemDisplayRules. Everything it contributes is the set
    /// of rule groups that method appends, so changing how items look on these tanks means editing
    /// that method's data.
    /// </summary>
    internal class BasicTankItemDisplays : ItemDisplaysBase
    {
        /// <summary>
        /// Builds one Add call per item key. Each group takes one rule per attach point, made from
        /// the prefab name, the child name and three Vector3 values. The second Vector3 is the
        /// rotation; the Behemoth entry's own comment treats it that way. Groups cover different
        /// tank sets: "ImmuneToDebuff" has 17 hull rules, while "IgniteOnKill" has 15 because it
        /// leaves out Cromwell_Hull and Churchill_Hull. A new tank therefore needs a rule added to
        /// each group it should show in. Child names are plain strings, so a misspelt name still
        /// compiles. If itemDisplayRules is null, the first Add throws a NullReferenceException.
        /// </summary>
        protected override void SetItemDisplayRules(List<ItemDisplayRuleSet.KeyAssetRuleGroup> itemDisplayRules)
        {

            /**
             * EXTRAS
             */

            //Gasoline
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("IgniteOnKill",

                    //Bruiser
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasoline"),
                    "Bruiser_Hull",
                    new Vector3(-0.94709f, 0.7405f, -0.8012f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Tiger-I
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasoline"),
                    "Tiger I_Hull",
                    new Vector3(-0.61166f, 1.0126f, -0.94548f),
                    new Vector3(0f, 180f, 90f),
                    new Vector3(1f, 1f, 1f)),

                    //T62
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasoline"),
                    "T62_Hull",
                    new Vector3(-0.66652f, 0.91652f, -0.68865f),
                    new Vector3(0f, 180f, 90f),
                    new Vector3(1f, 1f, 1f)),

                    //Somua
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasoline"),
                    "Somua S35_Hull",
                    new Vector3(-0.63903f, 0.88046f, -1.12453f),
                    new Vector3(0f, 349.6951f, 350.5493f),
                    new Vector3(1f, 1f, 1f)),

                    //Maus
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasoline"),
                    "Maus_Hull",
                    new Vector3(-1.00264f, 0.84958f, -0.18883f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Tetrarch
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasoline"),
                    "Tetrarch_Hull",
                    new Vector3(-0.29114f, 0.9422f, -1.19147f),
                    new Vector3(355.3622f, 0f, 90f),
                    new Vector3(1f, 1f, 1f)),

                    //APC
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasoline"),
                    "APC_Hull",
                    new Vector3(-0.85293f, 1.08037f, -0.70009f),
                    new Vector3(0f, 0f, 351.6374f),
                    new Vector3(1f, 1f, 1f)),

                    //Staghound
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasoline"),
                    "Staghound_Hull",
                    new Vector3(-0.55861f, 0.89775f, -0.9037f),
                    new Vector3(0f, 0f, 315.6287f),
                    new Vector3(1f, 1f, 1f)),

                    //T34-85
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasoline"),
                    "T-34-85_Hull",
                    new Vector3(-0.54918f, 0.70909f, 1.15352f),
                    new Vector3(331.5896f, 180f, 90f),
                    new Vector3(1f, 1f, 1f)),

                    //MarkII
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasoline"),
                    "Tank MK.II_Hull",
                    new Vector3(-0.95133f, 0.62802f, -0.67136f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //FV4005
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasoline"),
                    "FV4005_Hull",
                    new Vector3(-0.93813f, 0.64505f, -0.43771f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Bunker
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasoline"),
                    "Bunker_Hull",
                    new Vector3(-0.78468f, 0.8476f, -0.58618f),
                    new Vector3(270f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //BobSemple
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasoline"),
                    "BobSemple_Hull",
                    new Vector3(-0.7667f, 1.24227f, -0.58915f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Alloy
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasoline"),
                    "Prototype_Hull",
                    new Vector3(-0.49205f, 0.84889f, -0.5338f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Scorpion
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasoline"),
                    "Scorpion_Hull",
                    new Vector3(-0.63806f, 0.76778f, -0.58721f),
                    new Vector3(2.45908f, 180f, 90f),
                    new Vector3(1f, 1f, 1f))));

            //Medkit
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("Medkit",

                    //Bruiser
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMedkit"),
                    "Bruiser_Hull",
                    new Vector3(0.91568f, 0.71039f, -0.71129f),
                    new Vector3(270f, 90f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Tiger-I
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMedkit"),
                    "Tiger I_Hull",
                    new Vector3(0.91568f, 0.80077f, -0.71129f),
                    new Vector3(270f, 90f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //T62
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMedkit"),
                    "T62_Hull",
                    new Vector3(0.66784f, 0.87617f, -0.79962f),
                    new Vector3(-1e-05f, 90f, 180f),
                    new Vector3(1f, 1f, 1f)),

                    //Somua
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMedkit"),
                    "Somua S35_Hull",
                    new Vector3(0.67984f, 0.82231f, -0.71735f),
                    new Vector3(281.021f, 279.712f, 180f),
                    new Vector3(1f, 1f, 1f)),

                    //Maus
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMedkit"),
                    "Maus_Hull",
                    new Vector3(0.95602f, 0.78181f, -0.04633f),
                    new Vector3(270f, 90f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Tetrarch
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMedkit"),
                    "Tetrarch_Hull",
                    new Vector3(0.65655f, 0.84277f, -0.852f),
                    new Vector3(-1e-05f, 94.82762f, 180f),
                    new Vector3(1f, 1f, 1f)),

                    //APC
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMedkit"),
                    "APC_Hull",
                    new Vector3(0.82664f, 1.02314f, -0.53203f),
                    new Vector3(278.5631f, 270f, 180f),
                    new Vector3(1f, 1f, 1f)),

                    //Staghound
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMedkit"),
                    "Staghound_Hull",
                    new Vector3(0.4996f, 0.82811f, -0.52465f),
                    new Vector3(61.45394f, 2.9457f, 81.72189f),
                    new Vector3(1f, 1f, 1f)),

                    //T34-85
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMedkit"),
                    "T-34-85_Hull",
                    new Vector3(0.52438f, 0.75056f, 0.97923f),
                    new Vector3(353.6984f, 100.4011f, 213.7669f),
                    new Vector3(1f, 1f, 1f)),

                    //MarkII
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMedkit"),
                    "Tank MK.II_Hull",
                    new Vector3(0.91568f, 0.61457f, -0.53446f),
                    new Vector3(270f, 90f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //FV4005
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMedkit"),
                    "FV4005_Hull",
                    new Vector3(0.91568f, 0.58121f, -0.32016f),
                    new Vector3(270f, 90f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Bunker
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMedkit"),
                    "Bunker_Hull",
                    new Vector3(0.75309f, 0.88305f, -0.55907f),
                    new Vector3(270f, 90f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //BobSemple
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMedkit"),
                    "BobSemple_Hull",
                    new Vector3(0.74643f, 1.148f, -0.38836f),
                    new Vector3(270f, 90f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Alloy
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMedkit"),
                    "Prototype_Hull",
                    new Vector3(0.46275f, 0.71039f, -0.56062f),
                    new Vector3(270f, 90f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Scorpion
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMedkit"),
                    "Scorpion_Hull",
                    new Vector3(0.68169f, 0.73239f, -0.68642f),
                    new Vector3(357.8947f, 0f, 180f),
                    new Vector3(1f, 1f, 1f))));

            //Raincoat
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("ImmuneToDebuff",

                    //Bruiser
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRainCoatBelt"),
                    "Bruiser_Hull",
                    new Vector3(0f, 1.00983f, 0f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(4f, 1f, 4f)),

                    //Tiger-I
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRainCoatBelt"),
                    "Tiger I_Hull",
                    new Vector3(0f, 0.98157f, 0f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(4f, 1f, 4f)),

                    //Cromwell
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRainCoatBelt"),
                    "Cromwell_Hull",
                    new Vector3(0f, 0.98458f, 0f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(4f, 1f, 4f)),

                    //T62
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRainCoatBelt"),
                    "T62_Hull",
                    new Vector3(0f, 1.00588f, 0f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(4f, 1f, 4f)),

                    //Somua
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRainCoatBelt"),
                    "Somua S35_Hull",
                    new Vector3(0f, 1.0864f, 0.24762f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(3.5f, 1f, 4f)),

                    //Churchill
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRainCoatBelt"),
                    "Churchill_Hull",
                    new Vector3(0f, 0.98618f, 0f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(4f, 1f, 4f)),

                    //Maus
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRainCoatBelt"),
                    "Maus_Hull",
                    new Vector3(0f, 1.15778f, -0.25221f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(4f, 1f, 4f)),

                    //Tetrarch
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRainCoatBelt"),
                    "Tetrarch_Hull",
                    new Vector3(0f, 0.98407f, 0.11969f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(4f, 1f, 4f)),

                    //APC
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRainCoatBelt"),
                    "APC_Hull",
                    new Vector3(0f, 1.33078f, -0.31027f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(4f, 1f, 4f)),

                    //Staghound
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRainCoatBelt"),
                    "Staghound_Hull",
                    new Vector3(0f, 0.93953f, 0.03379f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(4f, 1f, 4f)),

                    //T34-85
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRainCoatBelt"),
                    "T-34-85_Hull",
                    new Vector3(0f, 0.86865f, 0.10351f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(4f, 1f, 4f)),

                    //MarkII
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRainCoatBelt"),
                    "Tank MK.II_Hull",
                    new Vector3(0f, 0.90756f, 0.03917f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(4f, 1f, 4f)),

                    //FV4005
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRainCoatBelt"),
                    "FV4005_Hull",
                    new Vector3(0f, 0.90227f, 0.26344f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(4f, 1f, 4f)),

                    //Bunker
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRainCoatBelt"),
                    "Bunker_Hull",
                    new Vector3(0f, 1.86744f, -0.47125f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(4f, 2f, 4f)),

                    //BobSemple
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRainCoatBelt"),
                    "BobSemple_Hull",
                    new Vector3(0f, 1.4879f, -0.13646f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(4f, 2f, 4f)),

                    //Alloy
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRainCoatBelt"),
                    "Prototype_Hull",
                    new Vector3(0f, 0.97976f, 0.04266f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(4f, 1.2f, 4f)),

                    //Scorpion
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRainCoatBelt"),
                    "Scorpion_Hull",
                    new Vector3(0f, 0.86536f, -0.08356f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(4f, 1.2f, 4f))));

            //Warhammer
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("ArmorReductionOnHit",

                    //Bruiser
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayWarhammer"),
                    "Bruiser_Hull",
                    new Vector3(1.12627f, 0.69241f, -0.42325f),
                    new Vector3(8.08064f, 171.9019f, 268.8542f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //Tiger-I
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayWarhammer"),
                    "Tiger I_Hull",
                    new Vector3(1.12627f, 0.69241f, -0.42325f),
                    new Vector3(8.08064f, 171.9019f, 268.8542f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //Cromwell
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayWarhammer"),
                    "Cromwell_Hull",
                    new Vector3(1.08788f, 0.69241f, -0.42325f),
                    new Vector3(8.08064f, 174.1802f, 268.8542f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //T62
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayWarhammer"),
                    "T62_Hull",
                    new Vector3(1.05489f, 0.7218f, -0.42325f),
                    new Vector3(7.03371f, 172.3926f, 264.26f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //Somua
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayWarhammer"),
                    "Somua S35_Hull",
                    new Vector3(0.92785f, 0.69241f, -0.42325f),
                    new Vector3(6.50789f, 170.5942f, 258.5828f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //Maus
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayWarhammer"),
                    "Maus_Hull",
                    new Vector3(1.12627f, 0.69241f, -0.42325f),
                    new Vector3(8.08064f, 171.9019f, 268.8542f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //Tetrarch
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayWarhammer"),
                    "Tetrarch_Hull",
                    new Vector3(0.93797f, 0.69241f, -0.42325f),
                    new Vector3(6.13351f, 170.3472f, 256.3392f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //APC
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayWarhammer"),
                    "APC_Hull",
                    new Vector3(1.0202f, 0.95262f, -0.42325f),
                    new Vector3(7.09514f, 171.0272f, 262.2373f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //Staghound
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayWarhammer"),
                    "Staghound_Hull",
                    new Vector3(0.79249f, 0.69241f, -0.50229f),
                    new Vector3(5.41664f, 169.9301f, 252.1961f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //T34-85
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayWarhammer"),
                    "T-34-85_Hull",
                    new Vector3(0.9096f, 0.69241f, -0.50422f),
                    new Vector3(5.09934f, 169.767f, 250.4166f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //MarkII
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayWarhammer"),
                    "Tank MK.II_Hull",
                    new Vector3(1.01535f, 0.71705f, -0.42325f),
                    new Vector3(6.69328f, 170.1656f, 256.2299f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //FV4005
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayWarhammer"),
                    "FV4005_Hull",
                    new Vector3(1.03472f, 0.69241f, -0.42325f),
                    new Vector3(6.89837f, 170.8755f, 260.9925f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //Bunker
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayWarhammer"),
                    "Bunker_Hull",
                    new Vector3(0.8978f, 1.20647f, -0.45819f),
                    new Vector3(8.08064f, 171.9019f, 268.8542f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //BobSemple
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayWarhammer"),
                    "BobSemple_Hull",
                    new Vector3(0.90675f, 0.97665f, -0.42325f),
                    new Vector3(8.08064f, 171.9019f, 268.8542f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //Alloy
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayWarhammer"),
                    "Prototype_Hull",
                    new Vector3(0f, 0.63869f, -0.42942f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //Scorpion
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayWarhammer"),
                    "Scorpion_Hull",
                    new Vector3(0.95476f, 0.69241f, -0.42325f),
                    new Vector3(5.84333f, 170.1699f, 254.6398f),
                    new Vector3(0.5f, 0.5f, 0.5f))));

            //Ghost
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("GhostOnKill",

                    //Bruiser
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMask"),
                    "Bruiser_Hull",
                    new Vector3(0f, 0.72884f, 1.31535f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Tiger-I
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMask"),
                    "Tiger I_Hull",
                    new Vector3(0f, 0.72884f, 1.31535f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Cromwell
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMask"),
                    "Cromwell_Hull",
                    new Vector3(0f, 0.72884f, 1.31535f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //T62
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMask"),
                    "T62_Hull",
                    new Vector3(0f, 0.72884f, 1.31535f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Somua
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMask"),
                    "Somua S35_Hull",
                    new Vector3(0f, 0.72884f, 1.31535f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Churchill
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMask"),
                    "Churchill_Hull",
                    new Vector3(0f, 0.72884f, 1.31535f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Staghound
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMask"),
                    "Staghound_Hull",
                    new Vector3(0f, 0.72884f, 0.98438f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //T34-85
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMask"),
                    "T-34-85_Hull",
                    new Vector3(0f, 0.69593f, 1.31535f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Bunker
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMask"),
                    "Bunker_Hull",
                    new Vector3(0f, 0.86864f, 1.50194f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Alloy
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMask"),
                    "Prototype_Hull",
                    new Vector3(0f, 0.72884f, 1.31535f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f))));

            //Repulsion Armor
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("ArmorPlate",

                    //Bruiser
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRepulsionArmorPlate"),
                    "Bruiser_Hull",
                    new Vector3(-0.08091f, 0.73088f, 0.97662f),
                    new Vector3(-1e-05f, 180f, 180f),
                    new Vector3(1f, 1f, 1f)),

                    //Tiger-I
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRepulsionArmorPlate"),
                    "Tiger I_Hull",
                    new Vector3(-0.08091f, 0.73088f, 0.97662f),
                    new Vector3(-1e-05f, 180f, 180f),
                    new Vector3(1f, 1f, 1f)),

                    //Cromwell
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRepulsionArmorPlate"),
                    "Cromwell_Hull",
                    new Vector3(-0.08091f, 0.73088f, 0.97662f),
                    new Vector3(-1e-05f, 180f, 180f),
                    new Vector3(1f, 1f, 1f)),

                    //T62
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRepulsionArmorPlate"),
                    "T62_Hull",
                    new Vector3(-0.08091f, 0.73088f, 0.97662f),
                    new Vector3(-1e-05f, 180f, 180f),
                    new Vector3(1f, 1f, 1f)),

                    //Somua
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRepulsionArmorPlate"),
                    "Somua S35_Hull",
                    new Vector3(-0.08091f, 0.73088f, 0.97662f),
                    new Vector3(-1e-05f, 180f, 180f),
                    new Vector3(1f, 1f, 1f)),

                    //Churchill
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRepulsionArmorPlate"),
                    "Churchill_Hull",
                    new Vector3(-0.08091f, 0.73088f, 0.97662f),
                    new Vector3(-1e-05f, 180f, 180f),
                    new Vector3(1f, 1f, 1f)),

                    //Staghound
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRepulsionArmorPlate"),
                    "Staghound_Hull",
                    new Vector3(-0.08091f, 0.73088f, 0.65909f),
                    new Vector3(-1e-05f, 180f, 180f),
                    new Vector3(1f, 1f, 1f)),

                    //T34-85
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRepulsionArmorPlate"),
                    "T-34-85_Hull",
                    new Vector3(-0.08091f, 0.60487f, 0.97662f),
                    new Vector3(-1e-05f, 180f, 180f),
                    new Vector3(1f, 1f, 1f)),

                    //Alloy
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayRepulsionArmorPlate"),
                    "Prototype_Hull",
                    new Vector3(-0.08091f, 0.73088f, 0.97662f),
                    new Vector3(-1e-05f, 180f, 180f),
                    new Vector3(1f, 1f, 1f))));

            /**
             * EQUIPMENT
             */

            // death mark
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("DeathMark",

                    //Bunker
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayDeathMark"),
                    "Bunker_Hull",
                    new Vector3(0f, 1.09541f, 1.3812f),
                    new Vector3(270f, 0f, 0f),
                    new Vector3(0.4f, 0.4f, 0.35f))));

            /**
             * UTILITY SKILL
             */

            // AFTERBURNER
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("UtilitySkillMagazine",

                    //Bruiser
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAfterburnerShoulderRing"),
                    "Bruiser_Hull",
                    new Vector3(0.04549f, 0.7133f, -1.2168f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(1.3f, 1f, 1.3f)),

                    //Tiger-I
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAfterburnerShoulderRing"),
                    "Tiger I_Hull",
                    new Vector3(0.04549f, 0.62124f, -1.2168f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(1.3f, 1f, 1.3f)),

                    //Cromwell
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAfterburnerShoulderRing"),
                    "Cromwell_Hull",
                    new Vector3(0.04549f, 0.62124f, -1.2168f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(1.3f, 1f, 1.3f)),

                    //T62
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAfterburnerShoulderRing"),
                    "T62_Hull",
                    new Vector3(0.04549f, 0.62124f, -1.2168f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(1.3f, 1f, 1.3f)),

                    //Somua
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAfterburnerShoulderRing"),
                    "Somua S35_Hull",
                    new Vector3(0.04549f, 0.62124f, -1.2168f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(1.3f, 1f, 1.3f)),

                    //Churchill
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAfterburnerShoulderRing"),
                    "Churchill_Hull",
                    new Vector3(0.04549f, 0.62124f, -1.2168f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(1.3f, 1f, 1.3f)),

                    //Maus
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAfterburnerShoulderRing"),
                    "Maus_Hull",
                    new Vector3(0f, 0.7133f, -0.97561f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(1.3f, 1f, 1.3f)),

                    //APC
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAfterburnerShoulderRing"),
                    "APC_Hull",
                    new Vector3(0f, 0.76544f, -1.14227f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(1.3f, 1f, 1.3f)),

                    //Staghound
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAfterburnerShoulderRing"),
                    "Staghound_Hull",
                    new Vector3(0f, 0.67464f, -0.80703f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(1.3f, 1f, 1.3f)),

                    //T34-85
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAfterburnerShoulderRing"),
                    "T-34-85_Hull",
                    new Vector3(0f, 0.57126f, -1.03178f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(1.3f, 1f, 1.3f)),

                    //MkII
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAfterburnerShoulderRing"),
                    "Tank MK.II_Hull",
                    new Vector3(0f, 0.66892f, -1.08784f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(1.3f, 1f, 1.3f)),

                    //Bunker
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAfterburnerShoulderRing"),
                    "Bunker_Hull",
                    new Vector3(0.05591f, 0.85393f, -1.10373f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(1.7f, 1.5f, 1.7f)),

                    //Alloy
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAfterburnerShoulderRing"),
                    "Prototype_Hull",
                    new Vector3(0f, 0.68815f, -1.07901f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(1.3f, 1f, 1.3f)),

                    //Scorpion
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAfterburnerShoulderRing"),
                    "Scorpion_Hull",
                    new Vector3(0f, 0.57113f, -0.42936f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(1.3f, 1f, 1.3f))));

            /**
             * SPECIAL SKILL
             */

            // ENERGY DRINK
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("SprintBonus",

                    //Bruiser
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySoda"),
                    "Bruiser_Hull",
                    new Vector3(-0.23025f, 0.95855f, -1.01665f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.9f, 0.9f, 0.9f)),

                    //Tiger-I
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySoda"),
                    "Tiger I_Hull",
                    new Vector3(-0.23025f, 0.8623f, -1.01665f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.9f, 0.9f, 0.9f)),

                    //Cromwell
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySoda"),
                    "Cromwell_Hull",
                    new Vector3(-0.23025f, 0.8623f, -1.01665f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.9f, 0.9f, 0.9f)),

                    //T62
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySoda"),
                    "T62_Hull",
                    new Vector3(-0.23025f, 0.8623f, -1.01665f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.9f, 0.9f, 0.9f)),

                    //Somua
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySoda"),
                    "Somua S35_Hull",
                    new Vector3(-0.23025f, 0.91297f, -1.01665f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.9f, 0.9f, 0.9f)),

                    //Churchill
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySoda"),
                    "Churchill_Hull",
                    new Vector3(-0.23025f, 0.8623f, -1.01665f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.9f, 0.9f, 0.9f)),

                    //Staghound
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySoda"),
                    "Staghound_Hull",
                    new Vector3(-0.56279f, 0.70172f, -0.05225f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //T34-85
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySoda"),
                    "T-34-85_Hull",
                    new Vector3(0.27242f, 0.83583f, -0.83212f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.9f, 0.9f, 0.9f)),

                    //MkII
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySoda"),
                    "Tank MK.II_Hull",
                    new Vector3(0.27739f, 0.93988f, -0.97368f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.9f, 0.9f, 0.9f)),

                    //Alloy
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySoda"),
                    "Prototype_Hull",
                    new Vector3(0.28518f, 0.95855f, -0.95338f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.9f, 0.9f, 0.9f))));

            // BATTERY
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("EquipmentMagazine",

                    //Bruiser
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBattery"),
                    "Bruiser_Hull",
                    new Vector3(-0.09236f, 1.00649f, -1.42192f),
                    new Vector3(0f, 90f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //Tiger-I
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBattery"),
                    "Tiger I_Hull",
                    new Vector3(-0.09236f, 0.90613f, -1.42192f),
                    new Vector3(0f, 90f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //Cromwell
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBattery"),
                    "Cromwell_Hull",
                    new Vector3(-0.09236f, 0.90613f, -1.42192f),
                    new Vector3(0f, 90f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //T62
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBattery"),
                    "T62_Hull",
                    new Vector3(-0.09236f, 0.90613f, -1.42192f),
                    new Vector3(0f, 90f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //Somua
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBattery"),
                    "Somua S35_Hull",
                    new Vector3(-0.09236f, 0.90613f, -1.42192f),
                    new Vector3(0f, 90f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //Churchill
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBattery"),
                    "Churchill_Hull",
                    new Vector3(-0.09236f, 0.90613f, -1.42192f),
                    new Vector3(0f, 90f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //Staghound
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBattery"),
                    "Staghound_Hull",
                    new Vector3(0.60862f, 0.7052f, -0.1389f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.6f, 0.6f, 0.6f)),

                    //T34-85
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBattery"),
                    "T-34-85_Hull",
                    new Vector3(-0.77264f, 0.8347f, -0.91306f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //Alloy
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBattery"),
                    "Prototype_Hull",
                    new Vector3(-0.30269f, 0.75855f, -0.15785f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //Scorpion
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBattery"),
                    "Scorpion_Hull",
                    new Vector3(0.33616f, 0.59522f, -0.186f),
                    new Vector3(0f, 180f, 90f),
                    new Vector3(0.5f, 0.5f, 0.5f))));

            // buckler
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("SprintArmor",

                    //Bruiser
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBuckler"),
                    "Bruiser_Hull",
                    new Vector3(0f, 0.66657f, 1.38322f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //Tiger-I
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBuckler"),
                    "Tiger I_Hull",
                    new Vector3(0f, 0.66657f, 1.38322f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //Cromwell
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBuckler"),
                    "Cromwell_Hull",
                    new Vector3(0f, 0.66657f, 1.38322f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //T62
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBuckler"),
                    "T62_Hull",
                    new Vector3(0f, 0.66657f, 1.38322f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //Somua
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBuckler"),
                    "Somua S35_Hull",
                    new Vector3(0f, 0.66657f, 1.38322f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //Churchill
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBuckler"),
                    "Churchill_Hull",
                    new Vector3(0f, 0.66657f, 1.38322f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //Staghound
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBuckler"),
                    "Staghound_Hull",
                    new Vector3(0f, 0.66657f, 1.05849f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //T34-85
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBuckler"),
                    "T-34-85_Hull",
                    new Vector3(0f, 0.54822f, 1.38322f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //Bunker
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBuckler"),
                    "Bunker_Hull",
                    new Vector3(0f, 0.91751f, 1.61867f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //Alloy
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBuckler"),
                    "Prototype_Hull",
                    new Vector3(0f, 0.66657f, 1.38322f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f))));

            //Gas Tank
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("StrengthenBurn",

                    //Bruiser
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasTank"),
                    "Bruiser_Hull",
                    new Vector3(0.13187f, 0.88935f, 0.98336f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),

                    //Tiger-I
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasTank"),
                    "Tiger I_Hull",
                    new Vector3(0.13187f, 0.88935f, 0.98336f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),

                    //Cromwell
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasTank"),
                    "Cromwell_Hull",
                    new Vector3(0.13187f, 0.88935f, 0.98336f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),

                    //T62
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasTank"),
                    "T62_Hull",
                    new Vector3(0.13187f, 0.88935f, 0.98336f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),

                    //Somua
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasTank"),
                    "Somua S35_Hull",
                    new Vector3(0.13187f, 0.88935f, 0.98336f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),

                    //Churchill
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasTank"),
                    "Churchill_Hull",
                    new Vector3(0.13187f, 0.88935f, 0.98336f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),

                    //Staghound
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasTank"),
                    "Staghound_Hull",
                    new Vector3(0.13187f, 0.88935f, 0.7683f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),

                    //T34-85
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasTank"),
                    "T-34-85_Hull",
                    new Vector3(0.13187f, 0.77917f, 0.98336f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),

                    //Alloy
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGasTank"),
                    "Prototype_Hull",
                    new Vector3(0.13187f, 0.88935f, 0.98336f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f))));

            /**
             * PREVIOUS 
             */

            // skull crown
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("HeadHunter",

                    //Bruiser
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySkullcrown"),
                    "Bruiser_Turret",
                    new Vector3(0f, 0.32117f, -0.0376f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(2.3f, 0.9f, 0.1f)),

                    //Tiger-I
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySkullcrown"),
                    "Tiger I_Turret",
                    new Vector3(0f, 0.32117f, -0.0376f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(2.3f, 0.9f, 0.1f)),

                    //Cromwell
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySkullcrown"),
                    "Cromwell_Turret",
                    new Vector3(0f, 0.32117f, -0.0376f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(2.3f, 0.9f, 0.1f)),

                    //T62
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySkullcrown"),
                    "T62_Turret",
                    new Vector3(0f, 0.22452f, -0.0376f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(2f, 0.7f, 0.1f)),

                    //Somua
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySkullcrown"),
                    "Somua S35_Turret",
                    new Vector3(0f, 0.26612f, -0.0376f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(1.6f, 0.65f, 0.1f)),

                    //Churchill
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySkullcrown"),
                    "Churchill_Turret",
                    new Vector3(0f, 0.32117f, -0.0376f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(2.3f, 0.9f, 0.1f)),

                    //Maus
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySkullcrown"),
                    "Maus_Turret",
                    new Vector3(0f, 0.32117f, -0.0376f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(2.4f, 1f, 0.1f)),

                    //Tetrarch
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySkullcrown"),
                    "Tetrarch_Turret",
                    new Vector3(0f, 0.25172f, -0.0376f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(1.7f, 0.7f, 0.1f)),

                    //APC
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySkullcrown"),
                    "APC_Turret",
                    new Vector3(0f, 0.20697f, -0.0376f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(2f, 0.7f, 0.1f)),

                    //Staghound
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySkullcrown"),
                    "Staghound_Turret",
                    new Vector3(0f, 0.17277f, -0.10685f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(1.6f, 0.6f, 0.1f)),

                    //T34-85
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySkullcrown"),
                    "T-34-85_Turret",
                    new Vector3(0f, 0.25918f, -0.0376f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(1.8f, 0.8f, 0.1f)),

                    //MkII
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySkullcrown"),
                    "Tank MK.II_Turret",
                    new Vector3(0f, 0.39757f, -0.0376f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(2f, 0.75f, 0.1f)),

                    //FV4005
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySkullcrown"),
                    "FV4005_Turret",
                    new Vector3(0f, 0.50543f, -0.37664f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(2.3f, 1.1f, 0.1f)),

                    //Bunker
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySkullcrown"),
                    "Bunker_Turret",
                    new Vector3(0f, 0.14295f, -0.0376f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(2f, 0.7f, 0.1f)),

                    //BobSemple
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySkullcrown"),
                    "BobSemple_Turret",
                    new Vector3(0f, 0.20354f, -0.0376f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(1.3f, 0.5f, 0.1f)),

                    //Alloy
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySkullcrown"),
                    "Prototype_Turret",
                    new Vector3(0f, 0.2003f, -0.09412f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(1.8f, 0.7f, 0.1f)),

                    //Scorpion
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySkullcrown"),
                    "Scorpion_Turret",
                    new Vector3(0f, 0.2003f, -0.16792f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(1f, 0.5f, 0.1f))));

            // missile launcher
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("Missile",

                    //Bruiser
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMissileLauncher"),
                    "Bruiser_Turret",
                    new Vector3(-0.37047f, 0.81139f, 0.532f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //Tiger-I
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMissileLauncher"),
                    "Tiger I_Turret",
                    new Vector3(-0.37047f, 0.81139f, 0.532f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //Cromwell
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMissileLauncher"),
                    "Cromwell_Turret",
                    new Vector3(-0.37047f, 0.81139f, 0.532f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //T62
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMissileLauncher"),
                    "T62_Turret",
                    new Vector3(-0.37047f, 0.72126f, 0.08532f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //Somua
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMissileLauncher"),
                    "Somua S35_Turret",
                    new Vector3(-0.26249f, 0.81139f, -0.15087f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //Churchill
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMissileLauncher"),
                    "Churchill_Turret",
                    new Vector3(-0.37047f, 0.81139f, 0.532f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //Maus
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMissileLauncher"),
                    "Maus_Turret",
                    new Vector3(-0.37047f, 0.81139f, 0.532f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //Tetrarch
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMissileLauncher"),
                    "Tetrarch_Turret",
                    new Vector3(-0.2409f, 0.70501f, 0.10206f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //APC
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMissileLauncher"),
                    "APC_Turret",
                    new Vector3(-0.37047f, 0.68957f, 0.22248f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //Staghound
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMissileLauncher"),
                    "Staghound_Turret",
                    new Vector3(-0.17564f, 0.6437f, 0.12983f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //T34-85
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMissileLauncher"),
                    "T-34-85_Turret",
                    new Vector3(-0.24404f, 0.74914f, 0.38739f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //MkII
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMissileLauncher"),
                    "Tank MK.II_Turret",
                    new Vector3(-0.22656f, 1.00213f, -0.08869f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //FV4005
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMissileLauncher"),
                    "FV4005_Turret",
                    new Vector3(-0.37047f, 1.11893f, 0.13352f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //Bunker
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMissileLauncher"),
                    "Bunker_Turret",
                    new Vector3(-0.39624f, 0.70196f, 0.07123f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //BobSemple
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMissileLauncher"),
                    "BobSemple_Turret",
                    new Vector3(-0.21429f, 0.64449f, 0.05437f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //Alloy
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMissileLauncher"),
                    "Prototype_Turret",
                    new Vector3(-0.37047f, 0.608f, 0.17874f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f)),

                    //Scorpion
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayMissileLauncher"),
                    "Scorpion_Turret",
                    new Vector3(-0.13251f, 0.56685f, 0.06635f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.15f, 0.15f, 0.15f))));

            //ukelele
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("ChainLightning",
                    //Bruiser
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayUkulele"),
                    "Bruiser_Turret",
                    new Vector3(0.10385f, 0.37423f, -0.92573f),
                    new Vector3(312.2751f, 172.0953f, 78.9337f),
                    new Vector3(1f, 1f, 1f)),

                    //Tiger-I
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayUkulele"),
                    "Tiger I_Turret",
                    new Vector3(0.0755f, 0.54586f, -0.65271f),
                    new Vector3(270f, 103.5798f, 0f),
                    new Vector3(1f, 1f, 1f)),
                    //Cromwell
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayUkulele"),
                    "Cromwell_Turret",
                    new Vector3(0.14118f, 0.34732f, -0.79928f),
                    new Vector3(0f, 180f, 288.2195f),
                    new Vector3(1f, 1f, 1f)),
                    //T62
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayUkulele"),
                    "T62_Turret",
                    new Vector3(0.17452f, 0.25264f, -0.57084f),
                    new Vector3(325.1911f, 171.5383f, 284.6071f),
                    new Vector3(1f, 1f, 1f)),

                    //Somua
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayUkulele"),
                    "Somua S35_Turret",
                    new Vector3(0.13472f, 0.2417f, -0.61311f),
                    new Vector3(345.571f, 180f, 280.6003f),
                    new Vector3(1f, 1f, 1f)),

                    //Churchill
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayUkulele"),
                    "Churchill_Turret",
                    new Vector3(0.17458f, 0.30247f, -0.77563f),
                    new Vector3(0f, 180f, 281.1118f),
                    new Vector3(1f, 1f, 1f)),

                    //Maus
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayUkulele"),
                    "Maus_Turret",
                    new Vector3(0.26554f, 0.32022f, -0.95944f),
                    new Vector3(351.0721f, 180f, 276.9482f),
                    new Vector3(1f, 1f, 1f)),

                    //Tetrarch
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayUkulele"),
                    "Tetrarch_Turret",
                    new Vector3(0.10312f, 0.39358f, -0.46355f),
                    new Vector3(287.8479f, 180f, 289.2335f),
                    new Vector3(1f, 1f, 1f)),

                    //APC
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayUkulele"),
                    "APC_Turret",
                    new Vector3(-0.01544f, 0.29384f, -0.72684f),
                    new Vector3(287.2679f, 197.2249f, 70.37836f),
                    new Vector3(1f, 1f, 1f)),

                    //Staghound
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayUkulele"),
                    "Staghound_Turret",
                    new Vector3(0.10185f, 0.41845f, -0.3652f),
                    new Vector3(270f, 108.6088f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //T34-85
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayUkulele"),
                    "T-34-85_Turret",
                    new Vector3(0.16003f, 0.33322f, -0.74625f),
                    new Vector3(353.1737f, 180f, 289.4341f),
                    new Vector3(1f, 1f, 1f)),

                    //MkII
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayUkulele"),
                    "Tank MK.II_Turret",
                    new Vector3(0.13894f, 0.35072f, -0.68307f),
                    new Vector3(0f, 180f, 288.6337f),
                    new Vector3(1f, 1f, 1f)),

                    //FV4005
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayUkulele"),
                    "FV4005_Turret",
                    new Vector3(0.35476f, 0.41115f, -1.39766f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Bunker
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayUkulele"),
                    "Bunker_Turret",
                    new Vector3(0.14079f, 0.30292f, -0.5754f),
                    new Vector3(333.6892f, 180f, 274.5619f),
                    new Vector3(1f, 1f, 1f)),

                    //BobSemple
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayUkulele"),
                    "BobSemple_Turret",
                    new Vector3(0.12026f, 0.18406f, -0.43892f),
                    new Vector3(353.4771f, 180f, 279.6325f),
                    new Vector3(1f, 1f, 1f)),

                    //Alloy
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayUkulele"),
                    "Prototype_Turret",
                    new Vector3(-0.59511f, 0.21124f, -0.28489f),
                    new Vector3(0f, 270f, 266.7194f),
                    new Vector3(1f, 1f, 1f)),

                    //Scorpion
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayUkulele"),
                    "Scorpion_Turret",
                    new Vector3(-0.01019f, 0.4054f, -0.03413f),
                    new Vector3(270f, 16.80231f, 0f),
                    new Vector3(1f, 1f, 1f))));

            // bear
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("Bear",
                    //Bruiser
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBear"),
                    "Bruiser_Turret",
                    new Vector3(0.3324f, 0.66413f, -0.09928f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //Tiger-I
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBear"),
                    "Tiger I_Turret",
                    new Vector3(0.34064f, 0.68066f, -0.10943f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),
                    //Cromwell
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBear"),
                    "Cromwell_Turret",
                    new Vector3(-0.32675f, 0.69501f, -0.06329f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),
                    //APC
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBear"),
                    "APC_Turret",
                    new Vector3(0.25385f, 0.53386f, -0.09241f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),
                    //T34-85
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBear"),
                    "T-34-85_Turret",
                    new Vector3(-0.24404f, 0.63288f, -0.11073f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),
                    //Bunker
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBear"),
                    "Bunker_Turret",
                    new Vector3(0.21996f, 0.54394f, -0.11621f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f))));

            // Repeats the "Bear" group above with the same six turret child names and identical
            // vectors; only the prefab changes, to "DisplayBearVoid". Moving a bear entry without
            // making the same change here makes the two items sit in different spots on that tank.
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("BearVoid",
                    //Bruiser
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBearVoid"),
                    "Bruiser_Turret",
                    new Vector3(0.3324f, 0.66413f, -0.09928f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //Tiger-I
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBearVoid"),
                    "Tiger I_Turret",
                    new Vector3(0.34064f, 0.68066f, -0.10943f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),
                    //Cromwell
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBearVoid"),
                    "Cromwell_Turret",
                    new Vector3(-0.32675f, 0.69501f, -0.06329f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),
                    //APC
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBearVoid"),
                    "APC_Turret",
                    new Vector3(0.25385f, 0.53386f, -0.09241f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),
                    //T34-85
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBearVoid"),
                    "T-34-85_Turret",
                    new Vector3(-0.24404f, 0.63288f, -0.11073f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),
                    //Bunker
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBearVoid"),
                    "Bunker_Turret",
                    new Vector3(0.21996f, 0.54394f, -0.11621f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f))));

            // hippo
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("ExtraLife",
 
                    //Bruiser
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayHippo"),
                    "Bruiser_Turret",
                    new Vector3(0.3324f, 0.66413f, -0.30477f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //Tiger-I
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayHippo"),
                    "Tiger I_Turret",
                    new Vector3(0.34064f, 0.68066f, -0.26631f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),
                    //Cromwell
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayHippo"),
                    "Cromwell_Turret",
                    new Vector3(-0.32675f, 0.69501f, -0.27134f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),
                    //APC
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayHippo"),
                    "APC_Turret",
                    new Vector3(0.25385f, 0.53386f, -0.27079f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),
                    //T34-85
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayHippo"),
                    "T-34-85_Turret",
                    new Vector3(-0.23004f, 0.63288f, -0.18275f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),
                    //Bunker
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayHippo"),
                    "Bunker_Turret",
                    new Vector3(0.24784f, 0.54394f, -0.24035f),
                    new Vector3(0f, 180f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f))));

            // aegis
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("BarrierOnOverHeal",

                    //Churchill
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAegis"),
                    "Churchill_Turret",
                    new Vector3(0f, 0.58952f, -0.24293f),
                    new Vector3(0f, 180f, 180f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //Maus
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAegis"),
                    "Maus_Turret",
                    new Vector3(0f, 0.64006f, -0.24293f),
                    new Vector3(0f, 180f, 180f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //Tetrarch
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAegis"),
                    "Tetrarch_Turret",
                    new Vector3(0f, 0.46966f, -0.17768f),
                    new Vector3(0f, 180f, 180f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    // Staghoud
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAegis"),
                    "Staghound_Turret",
                    new Vector3(0f, 0.38931f, -0.24293f),
                    new Vector3(0f, 180f, 180f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    // fv4005
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAegis"),
                    "FV4005_Turret",
                    new Vector3(0f, 0.87277f, -0.25211f),
                    new Vector3(353.6192f, 180f, 180f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    // bob
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAegis"),
                    "BobSemple_Turret",
                    new Vector3(0f, 0.38637f, -0.15905f),
                    new Vector3(0f, 180f, 180f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    // alloy
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAegis"),
                    "Prototype_Turret",
                    new Vector3(0f, 0.40579f, -0.24293f),
                    new Vector3(0f, 180f, 180f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    //squirt
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayAegis"),
                    "Scorpion_Turret",
                    new Vector3(0f, 0.37185f, -0.15147f),
                    new Vector3(0f, 180f, 180f),
                    new Vector3(0.5f, 0.5f, 0.5f))));

            /**
             * PRIMARIES
             */

            // Wolf Pelt
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("AttackSpeedOnCrit",

                    //Machine Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayWolfPelt"),
                    "MachineGun",
                    new Vector3(0f, 0.07107f, 0.11324f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.4f, 0.4f, 0.4f)),

                    //Shotgun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayWolfPelt"),
                    "Shotgun",
                    new Vector3(0f, 0.07107f, 0.11324f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.4f, 0.4f, 0.4f)),

                    //Grenade Launcher
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayWolfPelt"),
                    "GrenadeLauncher",
                    new Vector3(0f, 0.07107f, 0.11324f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.4f, 0.4f, 0.4f)),

                    //Flamethrower
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayWolfPelt"),
                    "Flamethrower",
                    new Vector3(0f, 0.07107f, 0.11324f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.4f, 0.4f, 0.4f))));

            // Syringe
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("Syringe",

                    //Machine Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySyringeCluster"),
                    "MachineGun",
                    new Vector3(0f, -0.01791f, -0.48241f),
                    new Vector3(293.6135f, 0f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),

                    //Shotgun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySyringeCluster"),
                    "Shotgun",
                    new Vector3(0f, -0.01791f, -0.48241f),
                    new Vector3(293.6135f, 0f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),

                    //Grenade
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySyringeCluster"),
                    "GrenadeLauncher",
                    new Vector3(0f, -0.01791f, -0.48241f),
                    new Vector3(293.6135f, 0f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),

                    //Flamethrower
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySyringeCluster"),
                    "Flamethrower",
                    new Vector3(0.16893f, 0.06167f, -0.41012f),
                    new Vector3(293.6135f, 0f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f))));

            // Behemoth
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("Behemoth",

                    //Machine Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBehemoth"),
                    "MachineGun",
                    new Vector3(0.20313f, 0.02248f, 0.09816f),
                    new Vector3(0f, 90f, 90f),
                    new Vector3(0.1f, 0.1f, 0.1f)),

                    //Shotgun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBehemoth"),
                    "Shotgun",
                    new Vector3(0.20313f, 0.02248f, 0.09816f),
                    new Vector3(0f, 90f, 90f),
                    new Vector3(0.1f, 0.1f, 0.1f)),

                    //Grenade
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBehemoth"),
                    "GrenadeLauncher",
                    new Vector3(0.24564f, 0.06508f, 0.09816f),
                    new Vector3(0f, 90f, 90f),
                    new Vector3(0.1f, 0.1f, 0.1f)),

                    //Missile
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBehemoth"),
                    "MicroMissleLauncher",
                    new Vector3(0.24564f, 0.06508f, 0.09816f),
                    new Vector3(0f, 90f, 90f),
                    new Vector3(0.1f, 0.1f, 0.1f)),

                    //Flamethrower - need to be weird because its default rotation is kinda wrong
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBehemoth"),
                    "Flamethrower",
                    new Vector3(-0.16387f, 0.01061f, 0.06253f),
                    new Vector3(-1e-05f, 270f, 270f),
                    new Vector3(0.1f, 0.1f, 0.1f))));

            // Big crit
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("CritGlasses",

                    //Crit Cannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlasses"),
                    "CritCannon",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Howitzer
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlasses"),
                    "Howitzer",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Knocker
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlasses"),
                    "KnockerCannon",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Piercing Cannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlasses"),
                    "PiercingCannon",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //French Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlasses"),
                    "FrenchGun",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Minigun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlasses"),
                    "Minigun",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Basic Cannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlasses"),
                    "BasicCannon",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //AA Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlasses"),
                    "AACannon",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    // Artillery Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlasses"),
                    "ArtilleryCannon",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Celestial
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlasses"),
                    "CelestialCannon",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Obliterator
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlasses"),
                    "ObliteratorCannon",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)), 

                    //AutoCannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlasses"),
                    "AutoCannon",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f))));
            
            // Mirrors the "CritGlasses" group: the same twelve weapon child names, each with the
            // same position (0, 0.062, 0.425), zero rotation and unit scale, but loading
            // "DisplayGlassesVoid". A weapon added to one group and not the other shows only one
            // of the two glasses models.
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("CritGlassesVoid",

                    //Crit Cannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlassesVoid"),
                    "CritCannon",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Howitzer
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlassesVoid"),
                    "Howitzer",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Knocker
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlassesVoid"),
                    "KnockerCannon",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Piercing Cannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlassesVoid"),
                    "PiercingCannon",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //French Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlassesVoid"),
                    "FrenchGun",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Minigun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlassesVoid"),
                    "Minigun",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Basic Cannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlassesVoid"),
                    "BasicCannon",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //AA Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlassesVoid"),
                    "AACannon",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    // Artillery Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlassesVoid"),
                    "ArtilleryCannon",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Celestial
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlassesVoid"),
                    "CelestialCannon",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)),

                    //Obliterator
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlassesVoid"),
                    "ObliteratorCannon",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f)), 

                    //AutoCannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayGlassesVoid"),
                    "AutoCannon",
                    new Vector3(0f, 0.062f, 0.425f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(1f, 1f, 1f))));

            // Ring of Cold
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("IceRing",

                    //Crit Cannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayIceRing"),
                    "CritCannon",
                    new Vector3(0f, 0f, 1f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.3f, 0.3f, 0.5f)),

                    //Howitzer
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayIceRing"),
                    "Howitzer",
                    new Vector3(0f, 0f, 0.6987621f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.45f, 0.45f, 0.5f)),

                    //Knocker
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayIceRing"),
                    "KnockerCannon",
                    new Vector3(0f, 0f, 1f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.3f, 0.3f, 1.043365f)),

                    //Piercing Cannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayIceRing"),
                    "PiercingCannon",
                    new Vector3(0f, 0f, 1.263831f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.25f, 0.25f, 0.5f)),

                    //French Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayIceRing"),
                    "FrenchGun",
                    new Vector3(0f, 0f, 0.6039024f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.3f, 0.3f, 0.5f)),

                    //Minigun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayIceRing"),
                    "Minigun",
                    new Vector3(0f, 0f, 1.203983f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.3f, 0.3f, 0.5f)),

                    //Basic Cannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayIceRing"),
                    "BasicCannon",
                    new Vector3(0f, 0f, 1f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.3f, 0.3f, 0.5f)),

                    //AA Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayIceRing"),
                    "AACannon",
                    new Vector3(0f, 0f, 0.8755044f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    // Artillery Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayIceRing"),
                    "ArtilleryCannon",
                    new Vector3(0f, 0f, 0.7005227f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.3f, 0.3f, 0.5f)),

                    //Celestial
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayIceRing"),
                    "CelestialCannon",
                    new Vector3(0f, 0f, 0.8635753f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.3f, 0.3f, 0.5f)),
 
                    //Obliterator
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayIceRing"),
                    "ObliteratorCannon",
                    new Vector3(0f, 0f, 1f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.3f, 0.3f, 0.5f)),

                    //AutoCannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayIceRing"),
                    "AutoCannon",
                    new Vector3(0f, 0f, 1f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.3f, 0.3f, 0.5f))));

            // Ring of Fire
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("FireRing",

                    //Crit Cannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayFireRing"),
                    "CritCannon",
                    new Vector3(0f, 0f, 1f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.3f, 0.3f, 0.5f)),

                    //Howitzer
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayFireRing"),
                    "Howitzer",
                    new Vector3(0f, 0f, 0.6987621f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.45f, 0.45f, 0.5f)),

                    //Knocker
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayFireRing"),
                    "KnockerCannon",
                    new Vector3(0f, 0f, 1f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.3f, 0.3f, 1.043365f)),

                    //Piercing Cannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayFireRing"),
                    "PiercingCannon",
                    new Vector3(0f, 0f, 1.263831f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.25f, 0.25f, 0.5f)),

                    //French Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayFireRing"),
                    "FrenchGun",
                    new Vector3(0f, 0f, 0.6039024f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.3f, 0.3f, 0.5f)),

                    //Minigun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayFireRing"),
                    "Minigun",
                    new Vector3(0f, 0f, 1.203983f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.3f, 0.3f, 0.5f)),

                    //Basic Cannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayFireRing"),
                    "BasicCannon",
                    new Vector3(0f, 0f, 1f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.3f, 0.3f, 0.5f)),

                    //AA Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayFireRing"),
                    "AACannon",
                    new Vector3(0f, 0f, 0.8755044f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.5f, 0.5f, 0.5f)),

                    // Artillery Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayFireRing"),
                    "ArtilleryCannon",
                    new Vector3(0f, 0f, 0.7005227f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.3f, 0.3f, 0.5f)),

                    //Celestial
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayFireRing"),
                    "CelestialCannon",
                    new Vector3(0f, 0f, 0.8635753f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.3f, 0.3f, 0.5f)),
 
                    //Obliterator
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayFireRing"),
                    "ObliteratorCannon",
                    new Vector3(0f, 0f, 1f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.3f, 0.3f, 0.5f)),

                    //AutoCannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayFireRing"),
                    "AutoCannon",
                    new Vector3(0f, 0f, 1f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.3f, 0.3f, 0.5f))));

            // Laser Sight
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("CritDamage",

                    //Crit Cannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayLaserSight"),
                    "CritCannon",
                    new Vector3(0f, 0f, 0.60721f),
                    new Vector3(90f, 90f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),

                    //Howitzer
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayLaserSight"),
                    "Howitzer",
                    new Vector3(0.10559f, 0f, 0.60721f),
                    new Vector3(90f, 90f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),

                    //Knocker
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayLaserSight"),
                    "KnockerCannon",
                    new Vector3(0f, 0f, 0.60721f),
                    new Vector3(90f, 90f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),

                    //Piercing Cannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayLaserSight"),
                    "PiercingCannon",
                    new Vector3(0f, 0f, 0.60721f),
                    new Vector3(90f, 90f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),

                    //French Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayLaserSight"),
                    "FrenchGun",
                    new Vector3(0f, 0f, 0.60721f),
                    new Vector3(90f, 90f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),

                    //Minigun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayLaserSight"),
                    "Minigun",
                    new Vector3(0f, 0f, 0.60721f),
                    new Vector3(90f, 90f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),

                    //Basic Cannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayLaserSight"),
                    "BasicCannon",
                    new Vector3(0f, 0f, 0.60721f),
                    new Vector3(90f, 90f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),

                    //AA Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayLaserSight"),
                    "AACannon",
                    new Vector3(0f, 0f, 0.60721f),
                    new Vector3(90f, 90f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),

                    // Artillery Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayLaserSight"),
                    "ArtilleryCannon",
                    new Vector3(0f, 0f, 0.60721f),
                    new Vector3(90f, 90f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),

                    //Celestial
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayLaserSight"),
                    "CelestialCannon",
                    new Vector3(0f, 0f, 0.60721f),
                    new Vector3(90f, 90f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),
 
                    //Obliterator
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayLaserSight"),
                    "ObliteratorCannon",
                    new Vector3(0f, 0f, 0.91515f),
                    new Vector3(90f, 90f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f)),

                    //AutoCannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayLaserSight"),
                    "AutoCannon",
                    new Vector3(0f, 0f, 0.65245f),
                    new Vector3(90f, 90f, 0f),
                    new Vector3(0.25f, 0.25f, 0.25f))));

            // SecondarySkillMagazine
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("SecondarySkillMagazine",

                    //Crit Cannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayDoubleMag"),
                    "CritCannon",
                    new Vector3(-0.20069f, 0f, 0.60721f),
                    new Vector3(0f, 0f, 270f),
                    new Vector3(0.1f, 0.1f, 0.1f)),

                    //Howitzer
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayDoubleMag"),
                    "Howitzer",
                    new Vector3(-0.20069f, 0f, 0.60721f),
                    new Vector3(0f, 0f, 270f),
                    new Vector3(0.1f, 0.1f, 0.1f)),

                    //Knocker
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayDoubleMag"),
                    "KnockerCannon",
                    new Vector3(-0.20069f, 0f, 0.60721f),
                    new Vector3(0f, 0f, 270f),
                    new Vector3(0.1f, 0.1f, 0.1f)),

                    //Piercing Cannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayDoubleMag"),
                    "PiercingCannon",
                    new Vector3(-0.20069f, 0f, 0.60721f),
                    new Vector3(0f, 0f, 270f),
                    new Vector3(0.1f, 0.1f, 0.1f)),

                    //French Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayDoubleMag"),
                    "FrenchGun",
                    new Vector3(-0.20069f, 0f, 0.60721f),
                    new Vector3(0f, 0f, 270f),
                    new Vector3(0.1f, 0.1f, 0.1f)),

                    //Minigun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayDoubleMag"),
                    "Minigun",
                    new Vector3(-0.20069f, 0f, 0.60721f),
                    new Vector3(0f, 0f, 270f),
                    new Vector3(0.1f, 0.1f, 0.1f)),

                    //Basic Cannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayDoubleMag"),
                    "BasicCannon",
                    new Vector3(-0.20069f, 0f, 0.60721f),
                    new Vector3(0f, 0f, 270f),
                    new Vector3(0.1f, 0.1f, 0.1f)),

                    // Artillery Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayDoubleMag"),
                    "ArtilleryCannon",
                    new Vector3(-0.20069f, 0f, 0.60721f),
                    new Vector3(0f, 0f, 270f),
                    new Vector3(0.1f, 0.1f, 0.1f)),

                    //Obliterator
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayDoubleMag"),
                    "ObliteratorCannon",
                    new Vector3(-0.20069f, 0f, 0.60721f),
                    new Vector3(0f, 0f, 270f),
                    new Vector3(0.1f, 0.1f, 0.1f)),

                    //AutoCannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayDoubleMag"),
                    "AutoCannon",
                    new Vector3(-0.20069f, 0f, 0.60721f),
                    new Vector3(0f, 0f, 270f),
                    new Vector3(0.1f, 0.1f, 0.1f))));

            // BandolierMAGAZINE
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("Bandolier",

                    //Crit Cannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBandolier"),
                    "CritCannon",
                    new Vector3(0f, 0f, 0.68755f),
                    new Vector3(0f, 0f, 270f),
                    new Vector3(0.3f, 0.1f, 0.45f)),

                    //Howitzer
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBandolier"),
                    "Howitzer",
                    new Vector3(0f, 0f, 0.62192f),
                    new Vector3(0f, 0f, 270f),
                    new Vector3(0.4f, 0.1f, 0.6f)),

                    //Knocker
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBandolier"),
                    "KnockerCannon",
                    new Vector3(0f, 0f, 0.68755f),
                    new Vector3(0f, 0f, 270f),
                    new Vector3(0.2f, 0.1f, 0.3f)),

                    //Piercing Cannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBandolier"),
                    "PiercingCannon",
                    new Vector3(0f, 0f, 0.68755f),
                    new Vector3(0f, 0f, 270f),
                    new Vector3(0.2f, 0.1f, 0.3f)),

                    //French Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBandolier"),
                    "FrenchGun",
                    new Vector3(0f, 0f, 0.59515f),
                    new Vector3(0f, 0f, 270f),
                    new Vector3(0.1f, 0.1f, 0.15f)),

                    //Minigun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBandolier"),
                    "Minigun",
                    new Vector3(0f, 0f, 0.68755f),
                    new Vector3(0f, 0f, 270f),
                    new Vector3(0.3f, 0.1f, 0.45f)),

                    //Basic Cannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBandolier"),
                    "BasicCannon",
                    new Vector3(0f, 0f, 0.68755f),
                    new Vector3(0f, 0f, 270f),
                    new Vector3(0.25f, 0.1f, 0.4f)),

                    // Artillery Gun
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBandolier"),
                    "ArtilleryCannon",
                    new Vector3(0f, 0f, 0.68755f),
                    new Vector3(0f, 0f, 270f),
                    new Vector3(0.2f, 0.1f, 0.3f)),

                    //Obliterator
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBandolier"),
                    "ObliteratorCannon",
                    new Vector3(0f, 0f, 0.68755f),
                    new Vector3(0f, 0f, 270f),
                    new Vector3(0.25f, 0.1f, 0.35f)),

                    //AutoCannon
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBandolier"),
                    "AutoCannon",
                    new Vector3(0f, 0f, 0.68755f),
                    new Vector3(0f, 0f, 270f),
                    new Vector3(0.15f, 0.1f, 0.22f))));

            //Electric boogaloo
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("ShockNearby",

                    //Just one display
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayTeslaCoil"),
                    "AntennaEndPoint",
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0f, 0f, 0f),
                    new Vector3(0.0025f, 0.0025f, 0.0025f))));

            // sawmerang
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("Saw",
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplaySawmerangFollower"),
                    "BodyLerp",
                    new Vector3(-1.59748f, 1.38827f, -0.6541f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(0.1f, 0.1f, 0.1f))));

            // laser turbine
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("LaserTurbine",
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayLaserTurbine"),
                    "BodyLerp",
                    new Vector3(0f, 0.5f, 0f),
                    new Vector3(0, 0, 0),
                    new Vector3(1f, 1f, 1f))));

            // hook
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("BounceNearby",
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayHook"),
                    "BodyLerp",
                    new Vector3(0f, 0.5f, 0f),
                    new Vector3(0, 0, 0),
                    new Vector3(1f, 1f, 1f))));

            // talisman
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("Talisman",
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayTalisman"),
                    "BodyLerp",
                    new Vector3(1.1981f, 1.51648f, -0.49393f),
                    new Vector3(0, 0, 0),
                    new Vector3(1f, 1f, 1f))));

            // blunderbuss
            itemDisplayRules.Add(ItemDisplays.CreateDisplayRuleGroupWithRules("BossHunter",
                    ItemDisplays.CreateDisplayRule(ItemDisplays.LoadDisplay("DisplayBlunderbuss"),
                    "BodyLerp",
                    new Vector3(-1.45256f, 1.54171f, -0.49606f),
                    new Vector3(90f, 0f, 0f),
                    new Vector3(1f, 1f, 1f))));
        }
    }
}
