/*
 * Hands the mod's registered content to the game's content manager. Initialize subscribes to
 * collectContentPackProviders, and when that event fires this provider adds itself. The manager
 * then runs the three async steps in order. Loading copies each Content list into contentPack as
 * an array, generating copies that pack into the output, and finalizing only reports completion.
 */
using RoR2.ContentManagement;
using System.Collections;

namespace TanksMod.Modules
{
    internal class ContentPacks : IContentPackProvider
    {
        internal ContentPack contentPack = new ContentPack();
        public string identifier => TanksPlugin.MODUID;

        public void Initialize()
        {
            // Must run before the content manager gathers providers; otherwise the event has
            // already fired and none of this content loads.
            ContentManager.collectContentPackProviders += ContentManager_collectContentPackProviders;
        }

        private void ContentManager_collectContentPackProviders(ContentManager.AddContentPackProviderDelegate addContentPackProvider)
        {
            addContentPackProvider(this);
        }

        public IEnumerator LoadStaticContentAsync(LoadStaticContentAsyncArgs args)
        {
            contentPack.identifier = identifier;
            // These copies are snapshots: anything added to Content afterwards stays out of the
            // pack.
            contentPack.bodyPrefabs.Add(Content.bodyPrefabs.ToArray());
            contentPack.masterPrefabs.Add(Content.masterPrefabs.ToArray());
            contentPack.projectilePrefabs.Add(Content.projectilePrefabs.ToArray());
            contentPack.survivorDefs.Add(Content.survivorDefs.ToArray());
            contentPack.unlockableDefs.Add(Content.unlockableDefs.ToArray());
            contentPack.skillDefs.Add(Content.skillDefs.ToArray());
            contentPack.skillFamilies.Add(Content.skillFamilies.ToArray());
            contentPack.entityStateTypes.Add(Content.entityStates.ToArray());
            contentPack.buffDefs.Add(Content.buffDefs.ToArray());
            contentPack.effectDefs.Add(Content.effectDefs.ToArray());
            contentPack.networkSoundEventDefs.Add(Content.networkSoundEventDefs.ToArray());
            contentPack.itemDefs.Add(Content.itemDefs.ToArray());
            contentPack.itemTierDefs.Add(Content.itemTierDefs.ToArray());
            args.ReportProgress(1f);
            // All the work is done in one step, so each coroutine reports full progress and ends
            // at once.
            yield break;
        }

        public IEnumerator GenerateContentPackAsync(GetContentPackAsyncArgs args)
        {
            ContentPack.Copy(contentPack, args.output);
            args.ReportProgress(1f);
            yield break;
        }

        public IEnumerator FinalizeAsync(FinalizeAsyncArgs args)
        {
            args.ReportProgress(1f);
            yield break;
        }
    }
}
