/*
 * Holds the game's configuration for the whole process and keeps it in step with a remote copy. On
 * first use, the static constructor fills one GameStateDto from an encrypted cache file, or
 * failing that from a bundled text asset. It then builds the store, ad and analytics services over
 * that data. Init and each later scene load call TryUpdateModel, which runs at most one download
 * coroutine at a time. A valid download is written encrypted to the cache, read back into
 * GameState and announced through OnModelUpdated, after which no further download starts. The
 * generate methods build a complete default GameStateDto in code and serialize it to JSON in the
 * shape LoadGameState reads.
 */
using System;
using System.Collections;
using System.Linq;
using Velnotia.Core.Ads;
using Velnotia.Core.Analytics;
using Velnotia.Core.Dto.Ads;
using Velnotia.Core.Dto.Analytics;
using Velnotia.Core.Dto.General;
using Velnotia.Core.Dto.Store;
using Velnotia.Core.IAP;
using Velnotia.Core.Utils;
using Velnotia.Dto;
using Velnotia.Dto.Animal;
using Velnotia.Dto.Melee;
using Velnotia.Dto.Mineable;
using Velnotia.Dto.Pack;
using Velnotia.Dto.Player;
using Velnotia.Localization;
using Velnotia.Shop;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Velnotia.Core
{
    /// <summary>
    /// Being static, its state lives for the whole process. The static constructor runs once,
    /// before the first access to any member. So whichever comes first, a call to Init or a read of
    /// GameState from elsewhere, triggers the initial load and the service setup.
    /// </summary>
    public static class AppModel
    {
        /// <summary>
        /// Shared logger for this class. Its colour is set at the top of the static constructor,
        /// before LoadGameState writes its first message.
        /// </summary>
        private static UnityLogger.ILog Log = UnityLogger.LogManager.GetLogger("AppModel");

        /// <summary>
        /// Raised from UpdateModel once a downloaded config has been stored and loaded into
        /// GameState; the initial load in the static constructor does not raise it. This is a
        /// public delegate field rather than an event, so assigning with = replaces every earlier
        /// handler, and subscribers should use +=. Handlers run after _modelUpdated is already
        /// true, so calling Init from a handler starts nothing.
        /// </summary>
        public static Action OnModelUpdated;

        /// <summary>
        /// The same instance for the life of the process. readonly fixes the reference, while
        /// LoadGameState rewrites its contents in place with PopulateObject. Code that keeps
        /// GameState itself sees each reload; code that keeps one of its sub-objects keeps the
        /// object that was current when it took it.
        /// </summary>
        public static readonly GameStateDto GameState;

        /// <summary>
        /// Must be assigned before LoadGameState runs, because LoadGameState falls back to
        /// ResourceManager.LoadTextAsset when the cache is missing, empty or unreadable. That is
        /// why the static constructor creates it on its first line of setup.
        /// </summary>
        public static readonly ResourceManager ResourceManager;

        /// <summary>
        /// Built in the static constructor after the first LoadGameState, so it starts from the
        /// cached or bundled config rather than an empty GameStateDto. It receives the whole
        /// GameState object, while the ad and analytics controllers receive one sub-object each.
        /// </summary>
        public static readonly Store Store;

        /// <summary>
        /// Besides being built from the ad config, it is called by OnLevelFinishedLoading to show
        /// an interstitial on each scene load after startup.
        /// </summary>
        public static readonly AdController AdController;

        /// <summary>
        /// Created last in the static constructor, from the analytics block as it stands after the
        /// first synchronous load.
        /// </summary>
        public static readonly AnalyticsController AnalyticsController;

        /// <summary>
        /// Set to true only at the end of a successful UpdateModel, and nothing in this class
        /// resets it. Once one download has been stored and loaded, TryUpdateModel does nothing for
        /// the rest of the process. A failed download leaves it false, so the next Init or scene
        /// load tries again.
        /// </summary>
        private static bool _modelUpdated;

        /// <summary>
        /// Holds the running download coroutine, or null when none is running. UpdateModel sets it
        /// back to null on each of its three exits, which lets a failed attempt be retried. While
        /// it is non-null, a second Init or a scene load arriving mid-download returns early
        /// instead of starting a parallel request.
        /// </summary>
        private static IEnumerator _updateModelRoutine;

        /// <summary>
        /// Runs once per process, and the order of steps is required. ResourceManager must exist
        /// before LoadGameState can fall back to the bundled asset. GameState must exist before
        /// PopulateObject can fill it. The services come after the load so they are built from real
        /// config, and the sceneLoaded hook is added last, once everything it touches is assigned.
        /// </summary>
        static AppModel()
        {
            Log.Color = Color.white;
            ResourceManager = new ResourceManager();
            GameState = new GameStateDto();

            // Synchronous, with no network access. On a first run there is no cache file yet, so
            // this reads the bundled GameState asset; on later runs it reads whatever the last
            // successful download wrote. Either way the services below start with local data even
            // when the device is offline.
            LoadGameState();

            // These services get the config objects that exist at this moment. A later
            // LoadGameState uses ObjectCreationHandling.Replace, so it swaps new sub-objects onto
            // GameState; the services take the new ones when OnModelUpdated fires.
            Store = new Store(GameState);
            // Ads
            AdController = new AdController(GameState.AdConfig);
            // Analytics
            AnalyticsController = new AnalyticsController(GameState.AnalyticsConfig);

            // Subscribed exactly once, since the static constructor runs once. Scenes that
            // finished loading before AppModel was first touched do not reach the handler; only
            // loads after this line do.
            SceneManager.sceneLoaded += OnLevelFinishedLoading;
        }

        /// <summary>
        /// Called for every scene load after the subscription; the scene and mode arguments are not
        /// used. TryUpdateModel only starts the coroutine and returns. So the interstitial request
        /// below is made in the same frame, before the download finishes and whether or not it
        /// later succeeds.
        /// </summary>
        private static void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
        {
            TryUpdateModel();
            AdController.ShowInterstitial(AdTags.SceneLoaded);
        }

        /// <summary>
        /// Public entry point for starting the remote config download. If nothing has touched
        /// AppModel yet, the call first runs the static constructor, so the local load and service
        /// setup finish before the download begins. Calling it again while a download runs, or
        /// after one has succeeded, has no effect.
        /// </summary>
        public static void Init()
        {
            TryUpdateModel();
        }

        /// <summary>
        /// Shared by Init and the scene-load handler, so both go through the same guard and cannot
        /// start overlapping requests.
        /// </summary>
        private static void TryUpdateModel()
        {
            // Two conditions block a new download: one has already succeeded, or one is still in
            // flight. For example, Init starts a download and a scene finishes loading before the
            // response arrives. _updateModelRoutine is non-null, so the scene load returns here
            // and only one request is sent.
            if (_modelUpdated || _updateModelRoutine != null) return;

            // Calling an iterator method runs none of its body, so this only creates the
            // enumerator. It is stored before being started, so the guard above already sees it if
            // another call arrives in between.
            _updateModelRoutine = UpdateModel();
            // The enumerator is handed to CoroutineLauncher to be advanced frame by frame.
            // TryUpdateModel itself returns straight away.
            CoroutineLauncher.Start(_updateModelRoutine);
        }

        /// <summary>
        /// Downloads the remote config, checks it, stores it encrypted and reloads GameState from
        /// it. On a network error or bad JSON it keeps the current state and leaves _modelUpdated
        /// false; an HTTP error counts as a network error.
        /// </summary>
        private static IEnumerator UpdateModel()
        {
            // The URL is fetched on every attempt, so a retry after a failure uses whatever
            // NetworkUtils returns at that time.
            var server = NetworkUtils.GetConfigUrl();

            // With using var, the request is disposed when the iterator ends. That covers both
            // yield break exits below as well as the normal end after OnModelUpdated.
            using var req = UnityWebRequest.Get(server);

            // Suspends the coroutine until the request completes. Everything below runs on a later
            // frame, once the response or the error is available.
            yield return req.Send();

            // Network and HTTP errors stop the routine here, so an error body never reaches the
            // JSON check below.
            if (req.isNetworkError || req.isHttpError)
            {
                // Logs the URL and the request's error text. GameState and the cache file are left
                // exactly as they were.
                Log.ErrF("Server [{0}] error: {1}", server, req.error);
                // Clearing the handle before leaving lets the next Init or scene load start a
                // fresh attempt; _modelUpdated stays false.
                _updateModelRoutine = null;
                yield break;
            }

            // The response body decoded as text. This one string is validated, encrypted to disk,
            // and then parsed again from the file.
            var json = req.downloadHandler.text;

            // An empty body, or one that FileUtils.IsValidJson rejects, is dropped before anything
            // is written. The previous cache file, and the GameState loaded from it, survive a bad
            // response.
            if (string.IsNullOrEmpty(json) || !FileUtils.IsValidJson(json))
            {
                // The body is logged in full next to the URL, showing what the server returned
                // when validation fails.
                Log.ErrF("Downloaded json is corrupted: {0}: [{1}]", server, json);
                // Same retry rule as the network-error branch: the handle is cleared so a later
                // call can try again.
                _updateModelRoutine = null;
                yield break;
            }

            // Logs the directory the cache file is about to be written into.
            Log.InfoF("Path: {0}", Application.persistentDataPath);

            // The path must match the one LoadGameState builds, persistentDataPath plus "/model",
            // because the reload below reads the data back from disk rather than using the json
            // string in memory. The write happens before parsing, so the file holds the new config
            // even if a later step fails.
            FileUtils.EncryptStringToFile(json, Application.persistentDataPath + "/model");

            // Reloads through the normal path, cache first. If reading back or parsing the file
            // just written throws, or yields an empty string, LoadGameState falls back to the
            // bundled asset. The lines below still mark the model as updated.
            LoadGameState();

            // Both fields are updated before handlers are notified. A handler that calls Init or
            // loads a scene therefore finds the download finished and starts no new one.
            _modelUpdated = true;
            _updateModelRoutine = null;
            // Handlers run only after GameState holds the new values, so they read the freshly
            // loaded config.
            Extensions.TryInvoke(OnModelUpdated);
        }

        /// <summary>
        /// Fills the shared GameState from the encrypted cache file when it exists and decrypts to
        /// a non-empty string. Otherwise it fills it from the bundled GameState text asset. Only
        /// the asset branch goes on to generate localization, since the cache branch returns before
        /// that step. Called by the static constructor and again by UpdateModel after a download is
        /// stored.
        /// </summary>
        private static void LoadGameState()
        {
            Log.Info("LoadGameState");
            // Same path UpdateModel writes to. Changing one without the other would leave
            // downloaded config unread by this method.
            var fileModelPath = Application.persistentDataPath + "/model";
            var json = string.Empty;
            // The try covers the existence check, the decryption and the parse. Any exception from
            // them is logged and the method falls through to the bundled asset. Examples are a
            // file that fails to decrypt, or JSON whose values do not fit the DTO types.
            try
            {
                // Checking existence first lets a first run, with no cache yet, go straight to the
                // asset without raising an exception.
                if (FileUtils.FileExists(fileModelPath))
                {
                    // The file is stored encrypted, so it is decrypted before parsing. Whatever
                    // comes back is parsed only if it is non-empty.
                    json = FileUtils.EncryptedFileToString(fileModelPath);
                    // An empty result is treated like a missing file: the parse is skipped and
                    // control falls through to the asset.
                    if (!string.IsNullOrEmpty(json))
                    {
                        Log.InfoF("Load from {0}", fileModelPath);
                        // Replace makes Json.NET build new objects and lists for the properties
                        // present in the JSON, instead of merging into the existing ones. Without
                        // it, a reload would append to lists already in GameState. A pack list
                        // with 9 entries, populated again from JSON holding 9 packs, would end up
                        // with 18. Properties absent from the JSON keep their current values
                        // either way.
                        var cacheSettings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };
                        // Fills the existing GameState object in place. The readonly field and
                        // every holder of GameState keep pointing at the same instance.
                        JsonConvert.PopulateObject(json, GameState, cacheSettings);
                        // Returning here skips both the asset load and
                        // LocalizerHelper.GenerateLocalization. Localization generation therefore
                        // happens only on the asset path.
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged, not the stack trace. If the parse failed
                // part way, properties already assigned stay until the asset load below overwrites
                // them.
                Log.ErrF("Exception: {0}", e.Message);
            }
            
            // Reached when there is no cache file, it decrypts to an empty string, or reading it
            // threw. This part is outside the try, so an exception from loading or parsing the
            // asset propagates to the caller. When the caller is the static constructor, it
            // surfaces as a TypeInitializationException.
            json = ResourceManager.LoadTextAsset("GameState");
            var assetSettings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };
            // Same Replace setting as the cache branch. A fallback after a partial cache parse
            // replaces the sub-objects the asset contains rather than merging into them.
            JsonConvert.PopulateObject(json, GameState, assetSettings);
            
            // Runs only after an asset load, including a fallback during UpdateModel's reload. A
            // successful cache load never reaches it.
            LocalizerHelper.GenerateLocalization();
        }

        /// <summary>
        /// Builds a complete default GameStateDto from the generate methods below and returns it
        /// serialized as JSON. The result has the same shape LoadGameState parses from the cache or
        /// the asset. It works on a fresh DTO, leaving the shared GameState and the cache file
        /// untouched. Pack and store counts come from UnityEngine.Random, so two calls usually
        /// return different JSON.
        /// </summary>
        private static string GenerateJson()
        {
            // A separate instance, not AppModel.GameState, so generating JSON cannot disturb the
            // live config.
            var gameState = new GameStateDto();
            // Of these generators, only generateStoreDto and generatePacksConfigDto draw random
            // numbers. The store is built first, so it consumes the earlier values of the random
            // sequence. The other generators return fixed values, apart from the bundle identifier
            // read in generateOutGameConfigDto.
            var outGameConfigDto = generateOutGameConfigDto();
            var inGameConfigDto = generateInGameConfigDto();
            var playerConfigDto = GeneratePlayerConfigDto();
            var adConfigDto = generateAdsConfigDto();
            var storeDto = generateStoreDto();
            var analyticsConfigDto = generateAnalyticsConfigDto();
            var packsConfigDto = generatePacksConfigDto();
            var meleeConfigDto = generateMeleeConfigDto();
            var spearsConfigDto = generateSpearsConfigDto();
            var hitscansConfigDto = generateHitscansConfigDto();
            var animalsConfigDto = generateAnimalsConfigDto();
            var mineableConfigDto = generateMineableConfigDto();
            var startConfigDto = generateStartConfigDto();

            // Each generated block goes to exactly one GameStateDto property. A property left
            // unassigned here would be serialized with whatever default the DTO gives it.
            gameState.PackConfig = packsConfigDto;
            gameState.AnalyticsConfig = analyticsConfigDto;
            gameState.AdConfig = adConfigDto;
            gameState.PlayerConfig = playerConfigDto;
            gameState.InGameConfig = inGameConfigDto;
            gameState.OutGameConfig = outGameConfigDto;
            gameState.StoreDto = storeDto;
            gameState.MeleesConfig = meleeConfigDto;
            gameState.SpearsConfig = spearsConfigDto;
            gameState.HitscansConfig = hitscansConfigDto;
            gameState.AnimalsConfig = animalsConfigDto;
            gameState.MineableConfig = mineableConfigDto;
            gameState.StartConfigDto = startConfigDto;

            // Uses Json.NET's default settings, which write a shared object out once per
            // reference. equipmentReward3 is referenced by three store items and adMobIdentifiers
            // by two ad providers, so each appears as separate copies in the text. Once loaded
            // back, they are separate objects.
            return JsonConvert.SerializeObject(gameState);
        }

        /// <summary>
        /// The starting inventory: four item names with counts. The names are plain strings and
        /// must match item names used elsewhere; StoneHatchet and Cleaver, for example, also appear
        /// in the melee config.
        /// </summary>
        private static StartConfigDto generateStartConfigDto()
        {
            return new StartConfigDto()
            {
                StartItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "StoneHatchet", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "RawMeat", ItemCount = 5},
                    new SimpleItemDto() {ItemName = "WaterBottle", ItemCount = 3},
                    new SimpleItemDto() {ItemName = "Cleaver", ItemCount = 1},
                   }
            };
        }

        /// <summary>
        /// Fifteen harvestable objects, each with a reward list whose entries carry their own
        /// Chance between 0 and 1. The three rock families share health tiers by shape: Small 28,
        /// Flat 52 and Pointy 74. The palm trees use 52, 64 and 80. Metal and sulfur rocks add an
        /// ore entry beside Stone, and the ore chance is lower than the Stone chance in all six of
        /// them, for example 0.2 against 0.5 on the small rocks.
        /// </summary>
        private static MineableConfigDto generateMineableConfigDto()
        {
            // Names are plain strings and are what the entries are told apart by. Stone, MetalOre,
            // SulfurOre, Log, Seeds, Berry and PlantFiber are the item names these rewards hand
            // out.
            return new MineableConfigDto()
            {
                Mineables = new System.Collections.Generic.List<MineableDto>()
                {
                    new MineableDto()
                    {
                        // Resistance is 0 on all twelve rock and tree entries. The last three
                        // entries, BerrySeeds, PlantFiberSeeds and PlantFiber, set only Name and
                        // Reward, so their Health and Resistance keep the MineableDto defaults.
                        // PlantFiberSeeds is the only entry here with an ItemCount above 1, two
                        // Seeds, and PlantFiber the only one with Chance 1.
                        Name = "RockSmall", Health = 28, Resistance = 0f,
                        Reward = new System.Collections.Generic.List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto() {Chance = 0.5f, ItemCount = 1, ItemName = "Stone"},
                        }
                    },
                    
                    new MineableDto()
                    {
                        Name = "RockFlat", Health = 52, Resistance = 0f,
                        Reward = new System.Collections.Generic.List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto() {Chance = 0.6f, ItemCount = 1, ItemName = "Stone"},
                        }
                    },
                    
                    new MineableDto()
                    {
                        Name = "RockPointy", Health = 74, Resistance = 0f,
                        Reward = new System.Collections.Generic.List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto() {Chance = 0.7f, ItemCount = 1, ItemName = "Stone"},
                        }
                    },
                    
                    new MineableDto()
                    {
                        Name = "RockMetalSmall", Health = 28, Resistance = 0f,
                        Reward = new System.Collections.Generic.List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto() {Chance = 0.5f, ItemCount = 1, ItemName = "Stone"},
                            new SimpleItemChanceDto() {Chance = 0.2f, ItemCount = 1, ItemName = "MetalOre"},
                        }
                    },
                    
                    new MineableDto()
                    {
                        Name = "RockMetalFlat", Health = 52, Resistance = 0f,
                        Reward = new System.Collections.Generic.List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto() {Chance = 0.6f, ItemCount = 1, ItemName = "Stone"},
                            new SimpleItemChanceDto() {Chance = 0.25f, ItemCount = 1, ItemName = "MetalOre"},
                        }
                    },
                    
                    new MineableDto()
                    {
                        Name = "RockMetalPointy", Health = 74, Resistance = 0f,
                        Reward = new System.Collections.Generic.List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto() {Chance = 0.8f, ItemCount = 1, ItemName = "Stone"},
                            new SimpleItemChanceDto() {Chance = 0.3f, ItemCount = 1, ItemName = "MetalOre"},
                        }
                    },
                    
                    new MineableDto()
                    {
                        Name = "RockSulfurSmall", Health = 28, Resistance = 0f,
                        Reward = new System.Collections.Generic.List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto() {Chance = 0.5f, ItemCount = 1, ItemName = "Stone"},
                            new SimpleItemChanceDto() {Chance = 0.2f, ItemCount = 1, ItemName = "SulfurOre"},
                        }
                    },
                    
                    new MineableDto()
                    {
                        Name = "RockSulfurFlat", Health = 52, Resistance = 0f,
                        Reward = new System.Collections.Generic.List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto() {Chance = 0.6f, ItemCount = 1, ItemName = "Stone"},
                            new SimpleItemChanceDto() {Chance = 0.25f, ItemCount = 1, ItemName = "SulfurOre"},
                        }
                    },
                    
                    new MineableDto()
                    {
                        Name = "RockSulfurPointy", Health = 74, Resistance = 0f,
                        Reward = new System.Collections.Generic.List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto() {Chance = 0.7f, ItemCount = 1, ItemName = "Stone"},
                            new SimpleItemChanceDto() {Chance = 0.3f, ItemCount = 1, ItemName = "SulfurOre"},
                        }
                    },
                    
                    new MineableDto()
                    {
                        Name = "PalmTreeThin", Health = 52, Resistance = 0f,
                        Reward = new System.Collections.Generic.List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto() {Chance = 0.5f, ItemCount = 1, ItemName = "Log"},
                        }
                    }, 
                    
                    new MineableDto()
                    {
                        Name = "PalmTree", Health = 64, Resistance = 0f,
                        Reward = new System.Collections.Generic.List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto() {Chance = 0.6f, ItemCount = 1, ItemName = "Log"},
                        }
                    },
                    
                    new MineableDto()
                    {
                        Name = "PalmTreeThick", Health = 80, Resistance = 0f,
                        Reward = new System.Collections.Generic.List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto() {Chance = 0.7f, ItemCount = 1, ItemName = "Log"},
                        }
                    },
                    
                    new MineableDto()
                    {
                        Name = "BerrySeeds",
                        Reward = new System.Collections.Generic.List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto() {Chance = 0.5f, ItemCount = 1, ItemName = "Seeds"},
                            new SimpleItemChanceDto() {Chance = 0.8f, ItemCount = 1, ItemName = "Berry"},
                        }
                    },
                    
                    new MineableDto()
                    {
                        Name = "PlantFiberSeeds",
                        Reward = new System.Collections.Generic.List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto() {Chance = 0.3f, ItemCount = 2, ItemName = "Seeds"},
                            new SimpleItemChanceDto() {Chance = 0.75f, ItemCount = 1, ItemName = "PlantFiber"},
                        }
                    },
                    
                    new MineableDto()
                    {
                        Name = "PlantFiber",
                        Reward = new System.Collections.Generic.List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto() {Chance = 1f, ItemCount = 1, ItemName = "PlantFiber"},
                        }
                    },
                }
            };
        }

        /// <summary>
        /// Six creatures, each with health, hit damage, attack reach and a reward list. RawMeat is
        /// the first reward of every animal, always with Chance 1, while every other drop carries a
        /// chance below 1. Diplodocus and Stegosaurus have HitDamage 0, unlike the other four,
        /// whose damage rises from 5 to 17.
        /// </summary>
        private static AnimalsConfigDto generateAnimalsConfigDto()
        {
            return new AnimalsConfigDto()
            {
                Animals = new System.Collections.Generic.List<AnimalDto>()
                {
                    new AnimalDto()
                    {
                        // Resistance is 0 for all six animals, and MaxAttackDistance ranges from 4
                        // here to 14 for TRex. Compsognathus, with four rewards, is the only
                        // animal without a Bone drop; the other five list five rewards each.
                        Name = "Diplodocus",
                        MaxHealth = 270,
                        Resistance = 0f,
                        HitDamage = 0f,
                        MaxAttackDistance = 4f,
                        Reward = new System.Collections.Generic.List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto() {ItemName = "RawMeat", ItemCount = 10, Chance = 1f},
                            new SimpleItemChanceDto() {ItemName = "Rope", ItemCount = 3, Chance = 0.5f},
                            new SimpleItemChanceDto() {ItemName = "Bone", ItemCount = 3, Chance = 0.75f},
                            new SimpleItemChanceDto() {ItemName = "AnimalRawhide", ItemCount = 4, Chance = 0.8f},
                            new SimpleItemChanceDto() {ItemName = "EmptyBottle", ItemCount = 1, Chance = 0.5f},
                        }
                    },
                    
                    new AnimalDto()
                    {
                        Name = "Stegosaurus",
                        MaxHealth = 240,
                        Resistance = 0f,
                        HitDamage = 0f,
                        MaxAttackDistance = 4f,
                        Reward = new System.Collections.Generic.List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto() {ItemName = "RawMeat", ItemCount = 8, Chance = 1f},
                            new SimpleItemChanceDto() {ItemName = "Rope", ItemCount = 2, Chance = 0.4f},
                            new SimpleItemChanceDto() {ItemName = "Bone", ItemCount = 2, Chance = 0.5f},
                            new SimpleItemChanceDto() {ItemName = "AnimalRawhide", ItemCount = 3, Chance = 0.8f},
                            new SimpleItemChanceDto() {ItemName = "EmptyBottle", ItemCount = 1, Chance = 0.5f},
                        }
                    }, 
                    
                    new AnimalDto()
                    {
                        Name = "Compsognathus",
                        MaxHealth = 60,
                        Resistance = 0f,
                        HitDamage = 5f,
                        MaxAttackDistance = 5.5f,
                        Reward = new System.Collections.Generic.List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto() {ItemName = "RawMeat", ItemCount = 1, Chance = 1f},
                            new SimpleItemChanceDto() {ItemName = "Rope", ItemCount = 1, Chance = 0.2f},
                            new SimpleItemChanceDto() {ItemName = "AnimalRawhide", ItemCount = 1, Chance = 0.2f},
                            new SimpleItemChanceDto() {ItemName = "EmptyBottle", ItemCount = 1, Chance = 0.1f},
                        }
                    },
                    
                    new AnimalDto()
                    {
                        Name = "Parazaurolof",
                        MaxHealth = 140,
                        Resistance = 0f,
                        HitDamage = 10f,
                        MaxAttackDistance = 8.5f,
                        Reward = new System.Collections.Generic.List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto() {ItemName = "RawMeat", ItemCount = 1, Chance = 1f},
                            new SimpleItemChanceDto() {ItemName = "Rope", ItemCount = 1, Chance = 0.4f},
                            new SimpleItemChanceDto() {ItemName = "Bone", ItemCount = 1, Chance = 0.5f},
                            new SimpleItemChanceDto() {ItemName = "AnimalRawhide", ItemCount = 1, Chance = 0.6f},
                            new SimpleItemChanceDto() {ItemName = "EmptyBottle", ItemCount = 1, Chance = 0.5f},
                        }
                    },
                    
                    new AnimalDto()
                    {
                        Name = "Velociraptor",
                        MaxHealth = 240,
                        Resistance = 0f,
                        HitDamage = 14f,
                        MaxAttackDistance = 8.5f,
                        Reward = new System.Collections.Generic.List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto() {ItemName = "RawMeat", ItemCount = 4, Chance = 1f},
                            new SimpleItemChanceDto() {ItemName = "Rope", ItemCount = 2, Chance = 0.5f},
                            new SimpleItemChanceDto() {ItemName = "Bone", ItemCount = 2, Chance = 0.75f},
                            new SimpleItemChanceDto() {ItemName = "AnimalRawhide", ItemCount = 2, Chance = 0.8f},
                            new SimpleItemChanceDto() {ItemName = "EmptyBottle", ItemCount = 1, Chance = 0.6f},
                        }
                    }, 
                    
                    new AnimalDto()
                    {
                        Name = "TRex",
                        MaxHealth = 350,
                        Resistance = 0f,
                        HitDamage = 17f,
                        MaxAttackDistance = 14f,
                        Reward = new System.Collections.Generic.List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto() {ItemName = "RawMeat", ItemCount = 6, Chance = 1f},
                            new SimpleItemChanceDto() {ItemName = "Rope", ItemCount = 2, Chance = 0.7f},
                            new SimpleItemChanceDto() {ItemName = "Bone", ItemCount = 3, Chance = 0.8f},
                            new SimpleItemChanceDto() {ItemName = "AnimalRawhide", ItemCount = 3, Chance = 0.8f},
                            new SimpleItemChanceDto() {ItemName = "EmptyBottle", ItemCount = 1, Chance = 0.7f},
                        }
                    },
                }
            };
        }

        /// <summary>
        /// Seventeen melee setups keyed by Name, with ImpactForce 1 in every entry. Dividing
        /// DamagePerHit by TimeBetweenAttacks gives a quick rate for comparing entries when tuning.
        /// For example: Machete 26 / 0.8 = 32.5, BareHands 6 / 0.7 ≈ 8.6, StoneHatchet 9 / 1.1 ≈
        /// 8.2. MaxReach is 1.7 for StoneHatchet, Axe and Pickaxe and 2 for the rest.
        /// </summary>
        private static MeleeConfigDto generateMeleeConfigDto()
        {
            return new MeleeConfigDto()
            {
                Melees = new System.Collections.Generic.List<MeleeSetupDto>()
                {
                    new MeleeSetupDto() { Name = "BareHands", MaxReach = 2f, TimeBetweenAttacks = 0.7f, DamagePerHit = 6,  ImpactForce = 1f},
                    new MeleeSetupDto() { Name = "StoneHatchet", MaxReach = 1.7f, TimeBetweenAttacks = 1.1f, DamagePerHit = 9,  ImpactForce = 1f},
                    new MeleeSetupDto() { Name = "Axe", MaxReach = 1.7f, TimeBetweenAttacks = 0.9f, DamagePerHit = 12,  ImpactForce = 1f},
                    new MeleeSetupDto() { Name = "Pickaxe", MaxReach = 1.7f, TimeBetweenAttacks = 0.9f, DamagePerHit = 9,  ImpactForce = 1f},
                    new MeleeSetupDto() { Name = "BoneClub", MaxReach = 2f, TimeBetweenAttacks = 1f, DamagePerHit = 7,  ImpactForce = 1f},
                    new MeleeSetupDto() { Name = "BaseballBat1", MaxReach = 2f, TimeBetweenAttacks = 1f, DamagePerHit = 18,  ImpactForce = 1f},
                    new MeleeSetupDto() { Name = "BaseballBat2", MaxReach = 2f, TimeBetweenAttacks = 1f, DamagePerHit = 22,  ImpactForce = 1f},
                    new MeleeSetupDto() { Name = "BaseballBat3", MaxReach = 2f, TimeBetweenAttacks = 1f, DamagePerHit = 25,  ImpactForce = 1f},
                    new MeleeSetupDto() { Name = "FireAxe", MaxReach = 2f, TimeBetweenAttacks = 0.9f, DamagePerHit = 19,  ImpactForce = 1f},
                    new MeleeSetupDto() { Name = "Hammer", MaxReach = 2f, TimeBetweenAttacks = 0.8f, DamagePerHit = 8,  ImpactForce = 1f},
                    new MeleeSetupDto() { Name = "Knife", MaxReach = 2f, TimeBetweenAttacks = 0.7f, DamagePerHit = 11,  ImpactForce = 1f},
                    new MeleeSetupDto() { Name = "Machete", MaxReach = 2f, TimeBetweenAttacks = 0.8f, DamagePerHit = 26,  ImpactForce = 1f},
                    new MeleeSetupDto() { Name = "IronHatchet", MaxReach = 2f, TimeBetweenAttacks = 1.1f, DamagePerHit = 16,  ImpactForce = 1f},
                    new MeleeSetupDto() { Name = "IronPickaxe", MaxReach = 2f, TimeBetweenAttacks = 1.1f, DamagePerHit = 16,  ImpactForce = 1f},
                    new MeleeSetupDto() { Name = "Rowing", MaxReach = 2f, TimeBetweenAttacks = 1.3f, DamagePerHit = 24,  ImpactForce = 1f},
                    new MeleeSetupDto() { Name = "Shovel", MaxReach = 2f, TimeBetweenAttacks = 1f, DamagePerHit = 15,  ImpactForce = 1f},
                    new MeleeSetupDto() { Name = "Cleaver", MaxReach = 2f, TimeBetweenAttacks = 0.7f, DamagePerHit = 14,  ImpactForce = 1f},
                }
            };
        }

        /// <summary>
        /// Three launched weapons keyed by Name. If MasterityPerLaunch is added once per launch up
        /// to MaxMasterity, WoodenSpear reaches its cap after 0.35 / 0.001 = 350 launches and the
        /// other two after 0.5 / 0.001 = 500. MaxReach grows from 16 to 23 down the list as
        /// LaunchSpeed grows from 40 to 70.
        /// </summary>
        private static SpearConfigDto generateSpearsConfigDto()
        {
            return new SpearConfigDto()
            {
                Spears = new System.Collections.Generic.List<SpearSetupDto>()
                {
                    new SpearSetupDto() { Name = "WoodenSpear", MaxReach = 16f, SpawnDelay = 1.3f, DamagePerLaunch = 14, MaxMasterity = 0.35f, MasterityPerLaunch = 0.001f, LaunchSpeed = 40f},
                    new SpearSetupDto() { Name = "IronSpear", MaxReach = 19f, SpawnDelay = 1.5f, DamagePerLaunch = 18, MaxMasterity = 0.5f, MasterityPerLaunch = 0.001f, LaunchSpeed = 50f},
                    new SpearSetupDto() { Name = "WoodenBow", MaxReach = 23f, SpawnDelay = 1f, DamagePerLaunch = 12, MaxMasterity = 0.5f, MasterityPerLaunch = 0.001f, LaunchSpeed = 70f},
                }
            };
        }

        /// <summary>
        /// Four hitscan guns keyed by Name. AimSpread is below NormalSpread in every entry, for
        /// example Shotgun 2.5 against 6. Assuming one increment per shot, the Shotgun needs 0.5 /
        /// 0.0005 = 1000 shots to reach MaxMasterity, twice the 500 of the other three.
        /// </summary>
        private static HitscanConfigDto generateHitscansConfigDto()
        {
            return new HitscanConfigDto
            {
                Hitscans = new System.Collections.Generic.List<HitscanSetupDto>()
                {
                    new HitscanSetupDto() { Name = "Revolver", MaxReach = 45f, MasterityPerShot = 0.001f, MaxMasterity = 0.5f, DamagePerShot = 33, NormalSpread = 3f, AimSpread = 1f},
                    new HitscanSetupDto() { Name = "Shotgun", MaxReach = 40f, MasterityPerShot = 0.0005f, MaxMasterity = 0.5f, DamagePerShot = 28, NormalSpread = 6f, AimSpread = 2.5f},
                    new HitscanSetupDto() { Name = "HuntingRifle", MaxReach = 80f, MasterityPerShot = 0.001f, MaxMasterity = 0.5f, DamagePerShot = 45, NormalSpread = 2f, AimSpread = 0.5f},
                    new HitscanSetupDto() { Name = "AssaultRifle", MaxReach = 70f, MasterityPerShot = 0.001f, MaxMasterity = 0.5f, DamagePerShot = 30, NormalSpread = 3f, AimSpread = 0.8f},
                }
            };
        }

        /// <summary>
        /// Settings for services outside the game. BundleId is read from Application.identifier at
        /// the moment this runs, so the generated JSON carries the identifier of the build that
        /// produced it.
        /// </summary>
        private static OutGameConfigDto generateOutGameConfigDto()
        {
            return new OutGameConfigDto
            {
                ApiServer = "velnotia-api.example",
                AppleId = "123456789",
                BundleId = Application.identifier,
            };
        }

        /// <summary>
        /// Progression and pricing values. The XpPerLevel thresholds rise by 120 per step: 19, 139,
        /// 259, 379, 499. LearningPoints holds five values, the same count as XpPerLevel. The
        /// remaining fields are single numbers and flags copied into the config as written.
        /// </summary>
        private static InGameConfigDto generateInGameConfigDto()
        {
            return new InGameConfigDto()
            {
                PointsPerLevel = 1,
                XpPerLevel = new System.Collections.Generic.List<int>() {19, 139, 259, 379, 499},
                LearningPoints = new System.Collections.Generic.List<int>() {3, 2, 1, 2, 1},
                PriceToSkipCrafting = 8,
                IsShowMoreApps = false,
                RateUsLevel = 5,
                MagicRespawnPrice = 30
            };
        }

        /// <summary>
        /// Survival settings for the player. Health and stamina share the RegenerationDto shape,
        /// and hunger and thirst share DepletionDto, so each pair is tuned through the same three
        /// fields.
        /// </summary>
        private static PlayerConfigDto GeneratePlayerConfigDto()
        {
            // Health regeneration is switched off but still carries Pause and Speed, so the
            // serialized config keeps those values alongside the flag.
            var healthDto = new RegenerationDto {IsEnabled = false,  Pause = 10f, Speed = 1f };

            var staminaDto = new RegenerationDto {IsEnabled = true, Pause = 10f, Speed = 2f };

            // Hunger depletes faster than thirst, 0.1 against 0.07. It also applies its damage on
            // a shorter DamagePeriod, 5 rather than 8, with Damage 1 in both.
            var hungerDto = new DepletionDto {DepletionRate = 0.1f, Damage = 1f, DamagePeriod = 5f };

            var thirstDto = new DepletionDto {DepletionRate = 0.07f, Damage = 1f, DamagePeriod = 8f };

            return new PlayerConfigDto
            {
                MaxHealth = 100f,
                StaminaDepletionSpeed = 3.5f,
                HealthRegeneration = healthDto,
                StaminaRegeneration = staminaDto,
                HungerDepletion = hungerDto,
                ThirstDepletion = thirstDto,
            };
        }

        /// <summary>
        /// A single Firebase provider for Android. CurrentProviderAndroid must equal the Name of an
        /// entry in AnalyticsProvidersAndroid.
        /// </summary>
        private static AnalyticsConfigDto generateAnalyticsConfigDto()
        {
            // Key and Value are plain strings copied into the config as given. Name is what the
            // manager below selects by.
            var dto = new AnalyticsProviderDto
            {
                Key = "Key1",
                Name = "FirebaseProvider",
                Value = "key to push analytics to servers",
            };

            var providers = new System.Collections.Generic.List<AnalyticsProviderDto> {dto};

            // Only the Android fields of the manager are assigned here.
            var dtoManager = new AnalyticsManagerDto
            {
                CurrentProviderAndroid = "FirebaseProvider",
                AnalyticsProvidersAndroid = providers
            };

            return new AnalyticsConfigDto
            {
                ProvidersManager = dtoManager
            };
        }

        /// <summary>
        /// Ad settings: a list of enabled tags, each with a Time value, and per-platform provider
        /// lists. Android and iOS each have a selected provider name. These names are plain strings
        /// that must match a Name inside the list for the same platform.
        /// </summary>
        private static AdConfigDto generateAdsConfigDto()
        {
            // Time differs by tag. It is 1 for FreeCoins, PlayerDie and DailyReward, 10 for
            // BuildingOpen and CraftingOpen, and 8 for SettingsOpen.
            var freeCoins = new TagDto {TagName = "FreeCoins", Time = 1};
            var playerDie = new TagDto{TagName = "PlayerDie", Time = 1};
            var buildingOpen = new TagDto{TagName = "BuildingOpen", Time = 10};
            var craftingOpen = new TagDto{TagName = "CraftingOpen", Time = 10};
            var settingsOpen = new TagDto{TagName = "SettingsOpen", Time = 8};
            var dailyReward = new TagDto{TagName = "DailyReward", Time = 1};

            // The list order differs from the declaration order above, with playerDie placed after
            // settingsOpen. All six declared tags are included.
            var enabledAdTags = new System.Collections.Generic.List<TagDto>
            {
                freeCoins, buildingOpen, craftingOpen, settingsOpen, playerDie, dailyReward
            };
            // Identifiers
            var adMobIdentifier = new AdIdentifierDto()
            {
                Name = "AdmobAdsProviderId",
                Identifier = "ca-app-pub-0000000000000000~0000000000",
                InterstitialUnitId = "ca-app-pub-0000000000000000/1111111111",
                RewardedUnitId = "ca-app-pub-0000000000000000/2222222222",
            };
            // This one list instance is given to both Android providers below, so the two
            // providers carry the same identifier entry.
            var adMobIdentifiers = new System.Collections.Generic.List<AdIdentifierDto>()
            {
                adMobIdentifier
            };
            // Sets only Name and Identifier, so InterstitialUnitId and RewardedUnitId keep the
            // AdIdentifierDto defaults.
            var adDummyIdentifier = new AdIdentifierDto()
            {
                Name = "DummyAdsProviderIdIOS",
                Identifier = "test_9846546asd56eqw6546asd_test"
            };
            // Shared by both iOS providers, in the same way adMobIdentifiers is shared on Android.
            var adDummyIdentifiers = new System.Collections.Generic.List<AdIdentifierDto>()
            {
                adDummyIdentifier
            };
            
            // Providers
            var adDummyProvider = new AdProviderDto()
            {
                Name = "DummyAdsProvider",
                Identifiers = adMobIdentifiers
            };
            // This is the entry CurrentProviderAndroid names. Renaming it here without changing
            // the manager leaves the selected name with no match in the Android list.
            var adMobProvider = new AdProviderDto()
            {
                Name = "AdmobAdsProvider",
                Identifiers = adMobIdentifiers
            };
            // Two Android providers; the manager picks between them by Name.
            var adProvidersAndroid = new System.Collections.Generic.List<AdProviderDto>()
            {
                adDummyProvider, adMobProvider
            };

            // Shares its Name with the first Android provider but sits in the iOS list with the
            // dummy identifiers. The two platforms therefore map the name DummyAdsProvider to
            // different identifier lists.
            var adDummyProviderIos = new AdProviderDto()
            {
                Name = "DummyAdsProvider",
                Identifiers = adDummyIdentifiers
            };
            var adDummyProvider1Ios = new AdProviderDto()
            {
                Name = "DummyAdsProvider1IOS",
                Identifiers = adDummyIdentifiers
            };
            var adProvidersIos = new System.Collections.Generic.List<AdProviderDto>
            {
                adDummyProviderIos, adDummyProvider1Ios,
            };
            
            // Selects AdmobAdsProvider from the Android list and DummyAdsProvider from the iOS
            // list by name. Both names match an entry in the corresponding list built above.
            var adProviderManager = new AdProvidersManagerDto
            {
                CurrentProviderAndroid = "AdmobAdsProvider",
                CurrentProvideriOS = "DummyAdsProvider",
                AdProvidersAndroid = adProvidersAndroid,
                AdProvidersiOs = adProvidersIos
            };
            
            // The tag list and the provider manager make up the whole ad block that AdController
            // is built from.
            return new AdConfigDto
            {
                EnabledAdTags = enabledAdTags,
                ProvidersManager = adProviderManager
            };
        }

        /// <summary>
        /// Nine loot packs. Each has a Name, a common list and three rarer lists with their
        /// chances. RareChance 0.3, VeryRareChance 0.1 and ExtremelyRareChance 0.05 are identical
        /// in all nine. Random counts are drawn once while this runs, and UnityEngine.Random.Range
        /// with int arguments excludes the upper bound. So Range(1, 10) gives 1 to 9, Range(10, 20)
        /// gives 10 to 19 and Range(1, 5) gives 1 to 4, and the JSON stores the drawn numbers, not
        /// the ranges.
        /// </summary>
        private static PackConfigDto generatePacksConfigDto()
        {
            // Simple Pack
            var simplePack = new PackDto()
            {
                Name = "SimplePack",
                CommonItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Log"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Plank"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Stone"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Coal"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Sulfur"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Cloth"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "PlantFiber"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Rope"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "RawMeat"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Jerky"},
                },
                RareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "LeatherHelmet", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "LeatherChestplate", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "LeatherLeggings", ItemCount = 1},
                },
                VeryRareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "Axe", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "StoneHatchet", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Pickaxe", ItemCount = 1},
                },
                ExtremelyRareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemCount = 1, ItemName = "Axe"},
                    new SimpleItemDto() {ItemCount = 1, ItemName = "FireAxe"},
                    new SimpleItemDto() {ItemCount = 1, ItemName = "Pickaxe"},
                    new SimpleItemDto() {ItemCount = 1, ItemName = "WoodenBow"},
                },
                RareChance = 0.3f,
                VeryRareChance = 0.1f,
                ExtremelyRareChance = 0.05f,
            };
            
            // Inventory Pack
            var inventoryPack = new PackDto()
            {
                Name = "InventoryPack",
                CommonItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "StoneHatchet"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Pickaxe"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Torch"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "StoneHatchet"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Pickaxe"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Torch"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "StoneHatchet"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Pickaxe"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Torch"},
                },
                RareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "IronHatchet", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "StoneHatchet", ItemCount = 1},
                },
                VeryRareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "Axe", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Rope", ItemCount = 1},
                },
                ExtremelyRareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "BaseballBat2", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Cleaver", ItemCount = 1},
                },
                RareChance = 0.3f,
                VeryRareChance = 0.1f,
                ExtremelyRareChance = 0.05f,
            };
            
            
            // Some food pack
            var someFoodPack = new PackDto()
            {
                Name = "SomeFoodPack",
                CommonItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "RawMeat"},
                    new SimpleItemDto() {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "WaterBottle"},
                    new SimpleItemDto() {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Carrot"},
                    new SimpleItemDto() {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "WaterBottle"},
                    new SimpleItemDto() {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Carrot"},
                    new SimpleItemDto() {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "RawMeat"},
                    new SimpleItemDto() {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "WaterBottle"},
                },
                RareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "BerryTea", ItemCount = 1},
                },
                VeryRareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "CarrotStew", ItemCount = 3},
                    new SimpleItemDto() {ItemName = "CookedMeat", ItemCount = 5},
                },
                ExtremelyRareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "Jerky", ItemCount = 3},
                    new SimpleItemDto() {ItemName = "Alcohol", ItemCount = 3},
                },
                RareChance = 0.3f,
                VeryRareChance = 0.1f,
                ExtremelyRareChance = 0.05f,
            };
            
            
            // Lot of food pack
            var lotOfFoodPack = new PackDto()
            {
                Name = "LotOfFoodPack",
                CommonItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemCount = UnityEngine.Random.Range(10, 20), ItemName = "RawMeat"},
                    new SimpleItemDto() {ItemCount = UnityEngine.Random.Range(10, 20), ItemName = "WaterBottle"},
                    new SimpleItemDto() {ItemCount = UnityEngine.Random.Range(10, 20), ItemName = "Carrot"},
                    new SimpleItemDto() {ItemCount = UnityEngine.Random.Range(10, 20), ItemName = "WaterBottle"},
                    new SimpleItemDto() {ItemCount = UnityEngine.Random.Range(10, 20), ItemName = "Carrot"},
                    new SimpleItemDto() {ItemCount = UnityEngine.Random.Range(10, 20), ItemName = "RawMeat"},
                    new SimpleItemDto() {ItemCount = UnityEngine.Random.Range(10, 20), ItemName = "WaterBottle"},
                },
                RareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "BerryTea", ItemCount = 5},
                },
                VeryRareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "CarrotStew", ItemCount = 8},
                    new SimpleItemDto() {ItemName = "CookedMeat", ItemCount = 8},
                },
                ExtremelyRareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "Jerky", ItemCount = 10},
                    new SimpleItemDto() {ItemName = "Alcohol", ItemCount = 10},
                },
                RareChance = 0.3f,
                VeryRareChance = 0.1f,
                ExtremelyRareChance = 0.05f,
            };
            
            
            // HandWeaponPack
            var HandWeaponPack = new PackDto()
            {
                Name = "HandWeaponPack",
                CommonItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "BoneClub", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Knife", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "BaseballBat1", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Rowing", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Shovel", ItemCount = 1},
                    new SimpleItemDto() {ItemCount = 1, ItemName = "StoneHatchet"},
                    new SimpleItemDto() {ItemName = "Knife", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Rowing", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Shovel", ItemCount = 1},
                    new SimpleItemDto() {ItemCount = 1, ItemName = "WoodenSpear"},
                    new SimpleItemDto() {ItemName = "WoodenBow", ItemCount = 1},
                },
                RareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "Hammer", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "FireAxe", ItemCount = 1},
                },
                VeryRareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "WoodenSpear", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "BaseballBat2", ItemCount = 1},
                },
                ExtremelyRareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "BaseballBat3", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Cleaver", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Machete", ItemCount = 1},
                },
                RareChance = 0.3f,
                VeryRareChance = 0.1f,
                ExtremelyRareChance = 0.05f,
            };
            
            
            // GunsPack
            var GunsPack = new PackDto()
            {
                Name = "GunsPack",
                CommonItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "Revolver", ItemCount = UnityEngine.Random.Range(1, 5)},
                    new SimpleItemDto() {ItemName = "Shotgun", ItemCount = UnityEngine.Random.Range(1, 5)},
                    new SimpleItemDto() {ItemName = "Revolver", ItemCount = UnityEngine.Random.Range(1, 5)},
                    new SimpleItemDto() {ItemName = "Shotgun", ItemCount = UnityEngine.Random.Range(1, 5)},
                    new SimpleItemDto() {ItemName = "Revolver", ItemCount = UnityEngine.Random.Range(1, 5)},
                    new SimpleItemDto() {ItemName = "Shotgun", ItemCount = UnityEngine.Random.Range(1, 5)},
                },
                RareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "HuntingRifle", ItemCount = 1},
                },
                VeryRareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "AssaultRifle", ItemCount = 1},
                },
                ExtremelyRareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "AssaultRifle", ItemCount = 1},
                },
                RareChance = 0.3f,
                VeryRareChance = 0.1f,
                ExtremelyRareChance = 0.05f,
            };
            
            
            // WeaponsPack
            var WeaponsPack = new PackDto()
            {
                Name = "WeaponsPack",
                CommonItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "Revolver", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Shotgun", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "BoneClub", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Knife", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "BaseballBat1", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Rowing", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Shovel", ItemCount = 1},
                    new SimpleItemDto() {ItemCount = 1, ItemName = "StoneHatchet"},
                    new SimpleItemDto() {ItemName = "Knife", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Rowing", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Shovel", ItemCount = 1},
                    new SimpleItemDto() {ItemCount = 1, ItemName = "WoodenSpear"},
                    new SimpleItemDto() {ItemName = "WoodenBow", ItemCount = 1},
                },
                RareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "HuntingRifle", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Hammer", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "FireAxe", ItemCount = 1},
                },
                VeryRareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "AssaultRifle", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "WoodenSpear", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "BaseballBat2", ItemCount = 1},
                },
                ExtremelyRareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "AssaultRifle", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "BaseballBat3", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Cleaver", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Machete", ItemCount = 1},
                },
                RareChance = 0.3f,
                VeryRareChance = 0.1f,
                ExtremelyRareChance = 0.05f,
            };
            
            // ToolsPack
            var ToolsPack = new PackDto()
            {
                Name = "ToolsPack",
                CommonItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "StoneHatchet"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Pickaxe"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Torch"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "StoneHatchet"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Pickaxe"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Torch"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "StoneHatchet"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Pickaxe"},
                    new SimpleItemDto()
                        {ItemCount = UnityEngine.Random.Range(1, 10), ItemName = "Torch"},
                },
                RareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "IronHatchet", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "StoneHatchet", ItemCount = 1},
                },
                VeryRareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "Axe", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Rope", ItemCount = 8},
                },
                ExtremelyRareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "BaseballBat2", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Cleaver", ItemCount = 1},
                },
                RareChance = 0.3f,
                VeryRareChance = 0.1f,
                ExtremelyRareChance = 0.05f,
            };
            
            
            // ClothAndWeaponPack
            var ClothAndWeaponPack = new PackDto()
            {
                Name = "ClothAndWeaponPack",
                CommonItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "LeatherHelmet", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "LeatherChestplate", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "LeatherLeggings", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "LeatherBoots", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "BoneClub", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Knife", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "BaseballBat1", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Rowing", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Shovel", ItemCount = 1},
                    new SimpleItemDto() {ItemCount = 1, ItemName = "StoneHatchet"},
                    new SimpleItemDto() {ItemName = "Knife", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Rowing", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Shovel", ItemCount = 1},
                    new SimpleItemDto() {ItemCount = 1, ItemName = "WoodenSpear"},
                    new SimpleItemDto() {ItemName = "WoodenBow", ItemCount = 1},
                },
                RareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "IronHatchet", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "StoneHatchet", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "WoodenHelmet", ItemCount = 1},
                },
                VeryRareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "Axe", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Rope", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "WoodenLeggings", ItemCount = 1},
                },
                ExtremelyRareItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() {ItemName = "BaseballBat2", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Cleaver", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Revolver", ItemCount = 1},
                    new SimpleItemDto() {ItemName = "Shotgun", ItemCount = 1},
                },
                RareChance = 0.3f,
                VeryRareChance = 0.1f,
                ExtremelyRareChance = 0.05f,
            };

            
            // Pack Names double as item names in store rewards: SimplePack, HandWeaponPack,
            // InventoryPack, GunsPack, WeaponsPack and ClothAndWeaponPack all appear in
            // generateStoreDto. Renaming a pack here means changing those rewards too. Several
            // common lists repeat a name, and each repeat is its own element with its own drawn
            // count.
            return new PackConfigDto
            {
                Packs = new System.Collections.Generic.List<PackDto>()
                {
                    simplePack, inventoryPack, someFoodPack, lotOfFoodPack, HandWeaponPack, GunsPack, WeaponsPack
                    , ToolsPack, ClothAndWeaponPack
                }
            };
        }

        /// <summary>
        /// Builds the store catalogue: 39 consumable items in eight groups, each item tied to one
        /// IAPSKU value. The groups are Best with 4 items and Building, Food, Equipment,
        /// Experience, Weapon, Cloth and Money with 5 each. Every item follows one pattern: the
        /// enum name is GameSku and AppStoreSku, its lower-case form is AndroidStoreSku, and the
        /// localization keys are the name plus TitleKey or DescKey. Each reward either lists
        /// resource items, grants coins or grants an experience boost.
        /// </summary>
        private static StoreDto generateStoreDto()
        {
            // Items is filled with Add below, so StoreDto must provide a list when it is
            // constructed.
            var results = new StoreDto();

            var ids = Enum.GetValues(typeof(IAPSKU)).Cast<IAPSKU>().Select(v => v.ToString()).ToList();
            // 900 seconds is 15 minutes.
            results.PauseSeconds = 900;
            results.IsObfuscation = true;

            // Packs
            var simplePackSku = IAPSKU.Best1.ToString();
            // The single reward item is named SimplePack, the same string as a pack Name in
            // generatePacksConfigDto.
            var simplePackReward = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemName = "SimplePack", ItemCount = 1 },
                },
            };
            // Worked through for this item: IAPSKU.Best1.ToString() is "Best1", so GameSku and
            // AppStoreSku are "Best1", AndroidStoreSku is "best1", TitleKey is "Best1TitleKey" and
            // DescKey is "Best1DescKey". ToLower uses the current culture, which differs from
            // invariant casing only for letters such as a capital I. None of the enum names used
            // in this method contains one.
            var simplePack = new StoreItemDto
            {
                GameSku = simplePackSku,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "SimplePack",
                AndroidStoreSku = simplePackSku.ToLower(),
                AppStoreSku = simplePackSku,
                Reward = simplePackReward,
                TitleKey = string.Format("{0}{1}", simplePackSku, "TitleKey"),
                DescKey = string.Format("{0}{1}", simplePackSku, "DescKey"),
            };
            // Items are added in group order: Best, Building, Food, Equipment, Experience, Weapon,
            // Cloth, Money.
            results.Items.Add(simplePack);
            
            var resourcesPackSku = IAPSKU.Best2.ToString();
            // A mixed bundle: 20 CookedMeat, 20 WaterBottle, one Cleaver and one Backpack.
            var resourcesPackReward = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemName = "CookedMeat", ItemCount = 20 },
                    new SimpleItemDto() { ItemName = "WaterBottle", ItemCount = 20 },
                    new SimpleItemDto() { ItemName = "Cleaver", ItemCount = 1 },
                    new SimpleItemDto() { ItemName = "Backpack", ItemCount = 1 },
                },
            };
            var resourcesPack = new StoreItemDto
            {
                GameSku = resourcesPackSku,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "RawMeat",
                AndroidStoreSku = resourcesPackSku.ToLower(),
                AppStoreSku = resourcesPackSku,
                Reward = resourcesPackReward,
                TitleKey = string.Format("{0}{1}", resourcesPackSku, "TitleKey"),
                DescKey = string.Format("{0}{1}", resourcesPackSku, "DescKey"),
            };
            results.Items.Add(resourcesPack);
            
            var buildingPackSku = IAPSKU.Best3.ToString();
            // Four building materials at 100 each: Log, Stone, MetalFragment and PlantFiber.
            var buildingPackReward = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemName = "Log", ItemCount = 100 },
                    new SimpleItemDto() { ItemName = "Stone", ItemCount = 100 },
                    new SimpleItemDto() { ItemName = "MetalFragment", ItemCount = 100 },
                    new SimpleItemDto() { ItemName = "PlantFiber", ItemCount = 100 },
                },
            };
            var buildingPack = new StoreItemDto
            {
                GameSku = buildingPackSku,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "BuildingPack",
                AndroidStoreSku = buildingPackSku.ToLower(),
                AppStoreSku = buildingPackSku,
                Reward = buildingPackReward,
                TitleKey = string.Format("{0}{1}", buildingPackSku, "TitleKey"),
                DescKey = string.Format("{0}{1}", buildingPackSku, "DescKey"),
            };
            results.Items.Add(buildingPack);
            
            var handWeaponPackSku = IAPSKU.Best4.ToString();
            // Grants one HandWeaponPack item, the same reward the Weapon1 item gives further down.
            var handWeaponPackReward = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemName = "HandWeaponPack", ItemCount = 1 },
                },
            };
            var handWeaponPack = new StoreItemDto
            {
                GameSku = handWeaponPackSku,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "HandWeaponPack",
                AndroidStoreSku = handWeaponPackSku.ToLower(),
                AppStoreSku = handWeaponPackSku,
                Reward = handWeaponPackReward,
                TitleKey = string.Format("{0}{1}", handWeaponPackSku, "TitleKey"),
                DescKey = string.Format("{0}{1}", handWeaponPackSku, "DescKey"),
            };
            results.Items.Add(handWeaponPack);
            
            // Building
            var buildingSku1 = IAPSKU.Building1.ToString();
            // Building1 and Building2 each give 300 of a single material, Stone and Log
            // respectively.
            var buildingReward1 = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemName = "Stone", ItemCount = 300 }
                },
            };
            var buildingBundle1 = new StoreItemDto
            {
                GameSku = buildingSku1,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "Stone",
                AndroidStoreSku = buildingSku1.ToLower(),
                AppStoreSku = buildingSku1,
                Reward = buildingReward1,
                TitleKey = string.Format("{0}{1}", buildingSku1, "TitleKey"),
                DescKey = string.Format("{0}{1}", buildingSku1, "DescKey"),
            };
            results.Items.Add(buildingBundle1);
            
            var buildingSku2 = IAPSKU.Building2.ToString();
            var buildingReward2 = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemName = "Log", ItemCount = 300 }
                },
            };
            var buildingBundle2 = new StoreItemDto
            {
                GameSku = buildingSku2,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "Log",
                AndroidStoreSku = buildingSku2.ToLower(),
                AppStoreSku = buildingSku2,
                Reward = buildingReward2,
                TitleKey = string.Format("{0}{1}", buildingSku2, "TitleKey"),
                DescKey = string.Format("{0}{1}", buildingSku2, "DescKey"),
            };
            results.Items.Add(buildingBundle2);
            
            var buildingSku3 = IAPSKU.Building3.ToString();
            // Building5 below lists the same four items at three times these amounts: 100 becomes
            // 300, and 20 MetalFragment becomes 60.
            var buildingReward3 = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemName = "Log", ItemCount = 100 },
                    new SimpleItemDto() { ItemName = "Stone", ItemCount = 100 },
                    new SimpleItemDto() { ItemName = "MetalFragment", ItemCount = 20 },
                    new SimpleItemDto() { ItemName = "Plank", ItemCount = 100 },
                },
            };
            var buildingBundle3 = new StoreItemDto
            {
                GameSku = buildingSku3,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "BuildingPack",
                AndroidStoreSku = buildingSku3.ToLower(),
                AppStoreSku = buildingSku3,
                Reward = buildingReward3,
                TitleKey = string.Format("{0}{1}", buildingSku3, "TitleKey"),
                DescKey = string.Format("{0}{1}", buildingSku3, "DescKey"),
            };
            results.Items.Add(buildingBundle3);
            
            var buildingSku4 = IAPSKU.Building4.ToString();
            // Grants one InventoryPack item from the pack list rather than raw materials.
            var buildingReward4 = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemName = "InventoryPack", ItemCount = 1 },
                },
            };
            var buildingBundle4 = new StoreItemDto
            {
                GameSku = buildingSku4,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "HandWeaponPack",
                AndroidStoreSku = buildingSku4.ToLower(),
                AppStoreSku = buildingSku4,
                Reward = buildingReward4,
                TitleKey = string.Format("{0}{1}", buildingSku4, "TitleKey"),
                DescKey = string.Format("{0}{1}", buildingSku4, "DescKey"),
            };
            results.Items.Add(buildingBundle4);
            
            var buildingSku5 = IAPSKU.Building5.ToString();
            var buildingReward5 = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemName = "Log", ItemCount = 300 },
                    new SimpleItemDto() { ItemName = "Stone", ItemCount = 300 },
                    new SimpleItemDto() { ItemName = "MetalFragment", ItemCount = 60 },
                    new SimpleItemDto() { ItemName = "Plank", ItemCount = 300 },
                },
            };
            var buildingBundle5 = new StoreItemDto
            {
                GameSku = buildingSku5,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "BuildingPack",
                AndroidStoreSku = buildingSku5.ToLower(),
                AppStoreSku = buildingSku5,
                Reward = buildingReward5,
                TitleKey = string.Format("{0}{1}", buildingSku5, "TitleKey"),
                DescKey = string.Format("{0}{1}", buildingSku5, "DescKey"),
            };
            results.Items.Add(buildingBundle5);
            
            // Food
            var foodSku1 = IAPSKU.Food1.ToString();
            // Food1 and Food2 each give 40 of a single item. Food3 and Food4 give 10 each of four
            // and five items. Food5 repeats Food4's five names at 30 each.
            var foodReward1 = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemCount = 40, ItemName = "CookedMeat" },
                },
            };
            var foodBundle1 = new StoreItemDto
            {
                GameSku = foodSku1,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "CookedMeat",
                AndroidStoreSku = foodSku1.ToLower(),
                AppStoreSku = foodSku1,
                Reward = foodReward1,
                TitleKey = string.Format("{0}{1}", foodSku1, "TitleKey"),
                DescKey = string.Format("{0}{1}", foodSku1, "DescKey"),
            };
            results.Items.Add(foodBundle1);
            
            var foodSku2 = IAPSKU.Food2.ToString();
            var foodReward2 = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemCount = 40, ItemName = "WaterBottle" },
                },
            };
            var foodBundle2 = new StoreItemDto
            {
                GameSku = foodSku2,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "WaterBottle",
                AndroidStoreSku = foodSku2.ToLower(),
                AppStoreSku = foodSku2,
                Reward = foodReward2,
                TitleKey = string.Format("{0}{1}", foodSku2, "TitleKey"),
                DescKey = string.Format("{0}{1}", foodSku2, "DescKey"),
            };
            results.Items.Add(foodBundle2);
            
            var foodSku3 = IAPSKU.Food3.ToString();
            // Ten each of four basic foods: WaterBottle, RawMeat, Berry and Carrot.
            var foodReward3 = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemCount = 10, ItemName = "WaterBottle" },
                    new SimpleItemDto() { ItemCount = 10, ItemName = "RawMeat" },
                    new SimpleItemDto() { ItemCount = 10, ItemName = "Berry" },
                    new SimpleItemDto() { ItemCount = 10, ItemName = "Carrot" },
                },
            };
            var foodBundle3 = new StoreItemDto
            {
                GameSku = foodSku3,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "FoodPack",
                AndroidStoreSku = foodSku3.ToLower(),
                AppStoreSku = foodSku3,
                Reward = foodReward3,
                TitleKey = string.Format("{0}{1}", foodSku3, "TitleKey"),
                DescKey = string.Format("{0}{1}", foodSku3, "DescKey"),
            };
            results.Items.Add(foodBundle3);
            
            var foodSku4 = IAPSKU.Food4.ToString();
            // Ten each of five prepared items. Food5 below uses the same names at three times the
            // count.
            var foodReward4 = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemCount = 10, ItemName = "WaterBottle" },
                    new SimpleItemDto() { ItemCount = 10, ItemName = "CookedMeat" },
                    new SimpleItemDto() { ItemCount = 10, ItemName = "BerryTea" },
                    new SimpleItemDto() { ItemCount = 10, ItemName = "CarrotStew" },
                    new SimpleItemDto() { ItemCount = 10, ItemName = "Jerky" },
                },
            };
            var foodBundle4 = new StoreItemDto
            {
                GameSku = foodSku4,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "FoodPack",
                AndroidStoreSku = foodSku4.ToLower(),
                AppStoreSku = foodSku4,
                Reward = foodReward4,
                TitleKey = string.Format("{0}{1}", foodSku4, "TitleKey"),
                DescKey = string.Format("{0}{1}", foodSku4, "DescKey"),
            };
            results.Items.Add(foodBundle4);
            
            var foodSku5 = IAPSKU.Food5.ToString();
            var foodReward5 = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemCount = 30, ItemName = "WaterBottle" },
                    new SimpleItemDto() { ItemCount = 30, ItemName = "CookedMeat" },
                    new SimpleItemDto() { ItemCount = 30, ItemName = "BerryTea" },
                    new SimpleItemDto() { ItemCount = 30, ItemName = "CarrotStew" },
                    new SimpleItemDto() { ItemCount = 30, ItemName = "Jerky" },
                },
            };
            var foodBundle5 = new StoreItemDto
            {
                GameSku = foodSku5,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "FoodPack",
                AndroidStoreSku = foodSku5.ToLower(),
                AppStoreSku = foodSku5,
                Reward = foodReward5,
                TitleKey = string.Format("{0}{1}", foodSku5, "TitleKey"),
                DescKey = string.Format("{0}{1}", foodSku5, "DescKey"),
            };
            results.Items.Add(foodBundle5);
            
            // Equipment
            
            var equipmentSku1 = IAPSKU.Equipment1.ToString();
            // Drawn once with Range(2, 5), so the count is 2, 3 or 4 and is fixed in the generated
            // config. The same SimpleItemDto instance is added to Equipment3's reward later, so
            // Equipment1 and Equipment3 state the same Axe count: if the draw is 3, both list 3
            // Axes.
            var equipmentItem11 = new SimpleItemDto() { ItemName = "Axe", ItemCount = UnityEngine.Random.Range(2, 5) };
            // The initializer gives no ResourceItems list. The Add below relies on IAPRewardDto
            // supplying one when constructed.
            var equipmentReward1 = new IAPRewardDto
            {
                IsResources = true,
            };
            equipmentReward1.ResourceItems.Add(equipmentItem11);
            var equipmentBundle1 = new StoreItemDto
            {
                GameSku = equipmentSku1,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "Axe",
                AndroidStoreSku = equipmentSku1.ToLower(),
                AppStoreSku = equipmentSku1,
                Reward = equipmentReward1,
                TitleKey = string.Format("{0}{1}", equipmentSku1, "TitleKey"),
                DescKey = string.Format("{0}{1}", equipmentSku1, "DescKey"),
            };
            results.Items.Add(equipmentBundle1);
            
            var equipmentSku2 = IAPSKU.Equipment2.ToString();
            // Same scheme as the Axe item: 2 to 4 Pickaxes, and the instance is shared with
            // Equipment3's reward.
            var equipmentItem12 = new SimpleItemDto() { ItemName = "Pickaxe", ItemCount = UnityEngine.Random.Range(2, 5) };
            var equipmentReward2 = new IAPRewardDto
            {
                IsResources = true,
            };
            equipmentReward2.ResourceItems.Add(equipmentItem12);
            var equipmentBundle2 = new StoreItemDto
            {
                GameSku = equipmentSku2,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "Pickaxe",
                AndroidStoreSku = equipmentSku2.ToLower(),
                AppStoreSku = equipmentSku2,
                Reward = equipmentReward2,
                TitleKey = string.Format("{0}{1}", equipmentSku2, "TitleKey"),
                DescKey = string.Format("{0}{1}", equipmentSku2, "DescKey"),
            };
            results.Items.Add(equipmentBundle2);
            
            var equipmentSku3 = IAPSKU.Equipment3.ToString();
            var equipmentItem13 = new SimpleItemDto() { ItemName = "StoneHatchet", ItemCount = UnityEngine.Random.Range(2, 5) };
            var equipmentItem23 = new SimpleItemDto() { ItemName = "Torch", ItemCount = UnityEngine.Random.Range(2, 5) };
            // Collects four items. Two are the Axe and Pickaxe entries shared with Equipment1 and
            // Equipment2. The other two, a StoneHatchet and a Torch, each get their own draw of 2
            // to 4.
            var equipmentReward3 = new IAPRewardDto
            {
                IsResources = true,
            };
            equipmentReward3.ResourceItems.Add(equipmentItem11);
            equipmentReward3.ResourceItems.Add(equipmentItem12);
            equipmentReward3.ResourceItems.Add(equipmentItem13);
            equipmentReward3.ResourceItems.Add(equipmentItem23);
            var equipmentBundle3 = new StoreItemDto
            {
                GameSku = equipmentSku3,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "BuildingPack",
                AndroidStoreSku = equipmentSku3.ToLower(),
                AppStoreSku = equipmentSku3,
                Reward = equipmentReward3,
                TitleKey = string.Format("{0}{1}", equipmentSku3, "TitleKey"),
                DescKey = string.Format("{0}{1}", equipmentSku3, "DescKey"),
            };
            results.Items.Add(equipmentBundle3);
            
            var equipmentSku4 = IAPSKU.Equipment4.ToString();
            // Equipment4 and Equipment5 also point at equipmentReward3, so three store items share
            // one reward object in memory. Both of them are marked inactive.
            var equipmentBundle4 = new StoreItemDto
            {
                GameSku = equipmentSku4,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = false,
                IconName = "Torch",
                AndroidStoreSku = equipmentSku4.ToLower(),
                AppStoreSku = equipmentSku4,
                Reward = equipmentReward3,
                TitleKey = string.Format("{0}{1}", equipmentSku4, "TitleKey"),
                DescKey = string.Format("{0}{1}", equipmentSku4, "DescKey"),
            };
            results.Items.Add(equipmentBundle4);
            
            var equipmentSku5 = IAPSKU.Equipment5.ToString();
            var equipmentBundle5 = new StoreItemDto
            {
                GameSku = equipmentSku5,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = false,
                IconName = "SimplePack",
                AndroidStoreSku = equipmentSku5.ToLower(),
                AppStoreSku = equipmentSku5,
                Reward = equipmentReward3,
                TitleKey = string.Format("{0}{1}", equipmentSku5, "TitleKey"),
                DescKey = string.Format("{0}{1}", equipmentSku5, "DescKey"),
            };
            results.Items.Add(equipmentBundle5);
            
            // Boosters
            
            var expSku1 = IAPSKU.Experience1.ToString();
            // Every experience boost here uses ExperieceBoostFactor 2 and they differ only in
            // duration, given in seconds. This one is 1 * 60 * 60 * 24 = 86400, one day.
            var expReward1 = new IAPRewardDto
            {
                IsExperieceBoost = true,
                ExperieceBoostFactor = 2f,
                ExperieceBoostSeconds = 1 * 60 * 60 * 24
            };
            var expBundle1 = new StoreItemDto
            {
                GameSku = expSku1,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "Booster1",
                AndroidStoreSku = expSku1.ToLower(),
                AppStoreSku = expSku1,
                Reward = expReward1,
                TitleKey = string.Format("{0}{1}", expSku1, "TitleKey"),
                DescKey = string.Format("{0}{1}", expSku1, "DescKey"),
            };
            results.Items.Add(expBundle1);
            
            var expSku2 = IAPSKU.Experience2.ToString();
            // 3 * 24 * 60 * 60 = 259200 seconds, three days.
            var expReward2 = new IAPRewardDto
            {
                IsExperieceBoost = true,
                ExperieceBoostFactor = 2f,
                ExperieceBoostSeconds = 3 * 24 * 60 * 60
            };
            var expBundle2 = new StoreItemDto
            {
                GameSku = expSku2,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "Booster2",
                AndroidStoreSku = expSku2.ToLower(),
                AppStoreSku = expSku2,
                Reward = expReward2,
                TitleKey = string.Format("{0}{1}", expSku2, "TitleKey"),
                DescKey = string.Format("{0}{1}", expSku2, "DescKey"),
            };
            results.Items.Add(expBundle2);
            
            var expSku3 = IAPSKU.Experience3.ToString();
            // 1 * 7 * 24 * 60 * 60 = 604800 seconds, one week.
            var expReward3 = new IAPRewardDto
            {
                IsExperieceBoost = true,
                ExperieceBoostFactor = 2f,
                ExperieceBoostSeconds = 1 * 7 * 24 * 60 * 60
            };
            var expBundle3 = new StoreItemDto
            {
                GameSku = expSku3,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "Booster3",
                AndroidStoreSku = expSku3.ToLower(),
                AppStoreSku = expSku3,
                Reward = expReward3,
                TitleKey = string.Format("{0}{1}", expSku3, "TitleKey"),
                DescKey = string.Format("{0}{1}", expSku3, "DescKey"),
            };
            results.Items.Add(expBundle3);
            
            var expSku4 = IAPSKU.Experience4.ToString();
            // 2 * 7 * 24 * 60 * 60 = 1209600 seconds, two weeks.
            var expReward4 = new IAPRewardDto
            {
                IsExperieceBoost = true,
                ExperieceBoostFactor = 2f,
                ExperieceBoostSeconds = 2 * 7 * 24 * 60 * 60
            };
            var expBundle4 = new StoreItemDto
            {
                GameSku = expSku4,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "Booster4",
                AndroidStoreSku = expSku4.ToLower(),
                AppStoreSku = expSku4,
                Reward = expReward4,
                TitleKey = string.Format("{0}{1}", expSku4, "TitleKey"),
                DescKey = string.Format("{0}{1}", expSku4, "DescKey"),
            };
            results.Items.Add(expBundle4);
            
            var expSku5 = IAPSKU.Experience5.ToString();
            // 30 * 24 * 60 * 60 = 2592000 seconds, thirty days, well inside int range.
            var expReward5 = new IAPRewardDto
            {
                IsExperieceBoost = true,
                ExperieceBoostFactor = 2f,
                ExperieceBoostSeconds = 30 * 24 * 60 * 60
            };
            var expBundle5 = new StoreItemDto
            {
                GameSku = expSku5,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "Booster4",
                AndroidStoreSku = expSku5.ToLower(),
                AppStoreSku = expSku5,
                Reward = expReward5,
                TitleKey = string.Format("{0}{1}", expSku5, "TitleKey"),
                DescKey = string.Format("{0}{1}", expSku5, "DescKey"),
            };
            results.Items.Add(expBundle5);
            
            // Weapons
            var weaponSku1 = IAPSKU.Weapon1.ToString();
            // Weapon items grant pack items. Weapon1 gives the HandWeaponPack, Weapon2 the
            // GunsPack, and Weapon3 to Weapon5 the WeaponsPack.
            var weaponReward1 = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemCount = 1, ItemName = "HandWeaponPack" },
                },
            };
            var weaponBundle1 = new StoreItemDto
            {
                GameSku = weaponSku1,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "HandWeaponPack",
                AndroidStoreSku = weaponSku1.ToLower(),
                AppStoreSku = weaponSku1,
                Reward = weaponReward1,
                TitleKey = string.Format("{0}{1}", weaponSku1, "TitleKey"),
                DescKey = string.Format("{0}{1}", weaponSku1, "DescKey"),
            };
            results.Items.Add(weaponBundle1);
            
            var weaponSku2 = IAPSKU.Weapon2.ToString();
            // The GunsPack's common list holds Revolver and Shotgun counts drawn from 1 to 4 when
            // the pack config is generated.
            var weaponReward2 = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemCount = 1, ItemName = "GunsPack" },
                },
            };
            var weaponBundle2 = new StoreItemDto
            {
                GameSku = weaponSku2,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "GunsPack",
                AndroidStoreSku = weaponSku2.ToLower(),
                AppStoreSku = weaponSku2,
                Reward = weaponReward2,
                TitleKey = string.Format("{0}{1}", weaponSku2, "TitleKey"),
                DescKey = string.Format("{0}{1}", weaponSku2, "DescKey"),
            };
            results.Items.Add(weaponBundle2);
            
            var weaponSku3 = IAPSKU.Weapon3.ToString();
            var weaponReward3 = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemCount = 1, ItemName = "WeaponsPack" },
                },
            };
            var weaponBundle3 = new StoreItemDto
            {
                GameSku = weaponSku3,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "WeaponsPack",
                AndroidStoreSku = weaponSku3.ToLower(),
                AppStoreSku = weaponSku3,
                Reward = weaponReward3,
                TitleKey = string.Format("{0}{1}", weaponSku3, "TitleKey"),
                DescKey = string.Format("{0}{1}", weaponSku3, "DescKey"),
            };
            results.Items.Add(weaponBundle3);
            
            var weaponSku4 = IAPSKU.Weapon4.ToString();
            var weaponReward4 = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemCount = 1, ItemName = "WeaponsPack" },
                },
            };
            // Weapon4 and Weapon5 are inactive. Their rewards match Weapon3's but are separate
            // objects.
            var weaponBundle4 = new StoreItemDto
            {
                GameSku = weaponSku4,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = false,
                IconName = "WeaponsPack",
                AndroidStoreSku = weaponSku4.ToLower(),
                AppStoreSku = weaponSku4,
                Reward = weaponReward4,
                TitleKey = string.Format("{0}{1}", weaponSku4, "TitleKey"),
                DescKey = string.Format("{0}{1}", weaponSku4, "DescKey"),
            };
            results.Items.Add(weaponBundle4);
            
            var weaponSku5 = IAPSKU.Weapon5.ToString();
            var weaponReward5 = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemCount = 1, ItemName = "WeaponsPack" },
                },
            };
            var weaponBundle5 = new StoreItemDto
            {
                GameSku = weaponSku5,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = false,
                IconName = "SimplePack",
                AndroidStoreSku = weaponSku5.ToLower(),
                AppStoreSku = weaponSku5,
                Reward = weaponReward5,
                TitleKey = string.Format("{0}{1}", weaponSku5, "TitleKey"),
                DescKey = string.Format("{0}{1}", weaponSku5, "DescKey"),
            };
            results.Items.Add(weaponBundle5);
            
            // Clothes
            
            var clothSku1 = IAPSKU.Cloth1.ToString();
            // Cloth1 to Cloth3 give four fixed pieces each; Cloth4 and Cloth5 give a
            // ClothAndWeaponPack item instead.
            var clothReward1 = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemCount = 1, ItemName = "LeatherHelmet" },
                    new SimpleItemDto() { ItemCount = 1, ItemName = "LeatherChestplate" },
                    new SimpleItemDto() { ItemCount = 1, ItemName = "LeatherLeggings" },
                    new SimpleItemDto() { ItemCount = 1, ItemName = "LeatherBoots" },
                },
            };
            var clothBundle1 = new StoreItemDto
            {
                GameSku = clothSku1,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "ClothPack",
                AndroidStoreSku = clothSku1.ToLower(),
                AppStoreSku = clothSku1,
                Reward = clothReward1,
                TitleKey = string.Format("{0}{1}", clothSku1, "TitleKey"),
                DescKey = string.Format("{0}{1}", clothSku1, "DescKey"),
            };
            results.Items.Add(clothBundle1);
            
            var clothSku2 = IAPSKU.Cloth2.ToString();
            // Bone pieces plus the same LeatherBoots that Cloth1 gives.
            var clothReward2 = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemCount = 1, ItemName = "BoneHelmet" },
                    new SimpleItemDto() { ItemCount = 1, ItemName = "BoneChestplate" },
                    new SimpleItemDto() { ItemCount = 1, ItemName = "BoneLeggings" },
                    new SimpleItemDto() { ItemCount = 1, ItemName = "LeatherBoots" },
                },
            };
            var clothBundle2 = new StoreItemDto
            {
                GameSku = clothSku2,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "ClothPack",
                AndroidStoreSku = clothSku2.ToLower(),
                AppStoreSku = clothSku2,
                Reward = clothReward2,
                TitleKey = string.Format("{0}{1}", clothSku2, "TitleKey"),
                DescKey = string.Format("{0}{1}", clothSku2, "DescKey"),
            };
            results.Items.Add(clothBundle2);
            
            var clothSku3 = IAPSKU.Cloth3.ToString();
            // A wooden set of helmet, chestplate, leggings and sandals.
            var clothReward3 = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemCount = 1, ItemName = "WoodenHelmet" },
                    new SimpleItemDto() { ItemCount = 1, ItemName = "WoodChestplate" },
                    new SimpleItemDto() { ItemCount = 1, ItemName = "WoodenLeggings" },
                    new SimpleItemDto() { ItemCount = 1, ItemName = "WoodenSandals" },
                },
            };
            var clothBundle3 = new StoreItemDto
            {
                GameSku = clothSku3,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "ClothPack",
                AndroidStoreSku = clothSku3.ToLower(),
                AppStoreSku = clothSku3,
                Reward = clothReward3,
                TitleKey = string.Format("{0}{1}", clothSku3, "TitleKey"),
                DescKey = string.Format("{0}{1}", clothSku3, "DescKey"),
            };
            results.Items.Add(clothBundle3);
            
            var clothSku4 = IAPSKU.Cloth4.ToString();
            var clothReward4 = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemCount = 1, ItemName = "ClothAndWeaponPack" },
                },
            };
            var clothBundle4 = new StoreItemDto
            {
                GameSku = clothSku4,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "ClothPackRandom",
                AndroidStoreSku = clothSku4.ToLower(),
                AppStoreSku = clothSku4,
                Reward = clothReward4,
                TitleKey = string.Format("{0}{1}", clothSku4, "TitleKey"),
                DescKey = string.Format("{0}{1}", clothSku4, "DescKey"),
            };
            results.Items.Add(clothBundle4);
            
            var clothSku5 = IAPSKU.Cloth5.ToString();
            var clothReward5 = new IAPRewardDto
            {
                IsResources = true,
                ResourceItems = new System.Collections.Generic.List<SimpleItemDto>()
                {
                    new SimpleItemDto() { ItemCount = 1, ItemName = "ClothAndWeaponPack" },
                },
            };
            // Cloth5 is inactive, with the same pack reward as Cloth4 in a separate object.
            var clothBundle5 = new StoreItemDto
            {
                GameSku = clothSku5,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = false,
                IconName = "SimplePack",
                AndroidStoreSku = clothSku5.ToLower(),
                AppStoreSku = clothSku5,
                Reward = clothReward5,
                TitleKey = string.Format("{0}{1}", clothSku5, "TitleKey"),
                DescKey = string.Format("{0}{1}", clothSku5, "DescKey"),
            };
            results.Items.Add(clothBundle5);
            
            // Coins
            
            var moneySku1 = IAPSKU.Money1.ToString();
            // Coin bundles set IsCoins and a Coins amount: 50, 250, 375, 750 and 1200 across
            // Money1 to Money5.
            var moneyReward1 = new IAPRewardDto
            {
                IsCoins = true,
                Coins = 50
            };
            var moneyBundle1 = new StoreItemDto
            {
                GameSku = moneySku1,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "Coin",
                AndroidStoreSku = moneySku1.ToLower(),
                AppStoreSku = moneySku1,
                Reward = moneyReward1,
                TitleKey = string.Format("{0}{1}", moneySku1, "TitleKey"),
                DescKey = string.Format("{0}{1}", moneySku1, "DescKey"),
            };
            results.Items.Add(moneyBundle1);
            
            var moneySku2 = IAPSKU.Money2.ToString();
            // 250 coins is five times Money1, and Money4's 750 is twice Money3's 375.
            var moneyReward2 = new IAPRewardDto
            {
                IsCoins = true,
                Coins = 250
            };
            var moneyBundle2 = new StoreItemDto
            {
                GameSku = moneySku2,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "Coin",
                AndroidStoreSku = moneySku2.ToLower(),
                AppStoreSku = moneySku2,
                Reward = moneyReward2,
                TitleKey = string.Format("{0}{1}", moneySku2, "TitleKey"),
                DescKey = string.Format("{0}{1}", moneySku2, "DescKey"),
            };
            results.Items.Add(moneyBundle2);
            
            var moneySku3 = IAPSKU.Money3.ToString();
            var moneyReward3 = new IAPRewardDto
            {
                IsCoins = true,
                Coins = 375
            };
            var moneyBundle3 = new StoreItemDto
            {
                GameSku = moneySku3,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "Coin",
                AndroidStoreSku = moneySku3.ToLower(),
                AppStoreSku = moneySku3,
                Reward = moneyReward3,
                TitleKey = string.Format("{0}{1}", moneySku3, "TitleKey"),
                DescKey = string.Format("{0}{1}", moneySku3, "DescKey"),
            };
            results.Items.Add(moneyBundle3);
            
            var moneySku4 = IAPSKU.Money4.ToString();
            var moneyReward4 = new IAPRewardDto
            {
                IsCoins = true,
                Coins = 750
            };
            var moneyBundle4 = new StoreItemDto
            {
                GameSku = moneySku4,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = true,
                IconName = "Coin",
                AndroidStoreSku = moneySku4.ToLower(),
                AppStoreSku = moneySku4,
                Reward = moneyReward4,
                TitleKey = string.Format("{0}{1}", moneySku4, "TitleKey"),
                DescKey = string.Format("{0}{1}", moneySku4, "DescKey"),
            };
            results.Items.Add(moneyBundle4);
            
            var moneySku5 = IAPSKU.Money5.ToString();
            var moneyReward5 = new IAPRewardDto
            {
                IsCoins = true,
                Coins = 1200
            };
            // Money5, the largest amount, is marked inactive.
            var moneyBundle5 = new StoreItemDto
            {
                GameSku = moneySku5,
                ProductType = UnityEngine.Purchasing.ProductType.Consumable,
                IsActive = false,
                IconName = "Coin",
                AndroidStoreSku = moneySku5.ToLower(),
                AppStoreSku = moneySku5,
                Reward = moneyReward5,
                TitleKey = string.Format("{0}{1}", moneySku5, "TitleKey"),
                DescKey = string.Format("{0}{1}", moneySku5, "DescKey"),
            };
            results.Items.Add(moneyBundle5);

            // Returns the filled catalogue. Equipment3 to Equipment5 share one reward object, and
            // Equipment1 to Equipment3 share item objects, so mutating one of these in memory
            // before serialization changes every item that refers to it.
            return results;
        }
    }
}
