/*
 * Builds the application's dependency container, loads plugin modules from the Modules folder and
 * then fills the portfolio configuration. Load must come before Initialize. Load creates the
 * static IoCContainer and lets the caller's platform registrar and the core registrar register
 * into it. It then composes one registrar per module subfolder through MEF and gives each module a
 * container of its own, registered in the main one under the module id. Last, one
 * PollingPauseManager is placed in the main and every module container, so all share it.
 * Initialize resolves the configuration holder and hands it fixed tables of system ids.
 */
using GeneralModuleCore.Services;
using log4net;
using EvmeVo.Dtos;
using EvmeVo.General;
using EvmeVo.Holders;
using EvmeVo.KnowledgeBase;
using LorsaLix.Dtos;
using OptoProductUtils.Module;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using Unity;
using Unity.Injection;
using Unity.Lifetime;

namespace EvmeVo.Services
{
    public class ApplicationCoreLoader
    {
        /// <summary>
        /// The logger is named after the declaring class, found through reflection when the class
        /// loads.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Filled by ComposeParts in ComposeRegistrar and replaced for every module folder, so it
        /// only holds the exports of the folder composed last, or null after a failed composition.
        /// </summary>
        [ImportMany] 
        public IEnumerable<Lazy<IModuleRegistrar, IModuleRegistrarMetadata>> Registrators;

        /// <summary>
        /// Static and set by Load, so there is one per process; it is null until Load runs, which
        /// is why Initialize must come after it.
        /// </summary>
        public static UnityContainer IoCContainer;

        /// <summary>
        /// isDevelopment is handed unchanged to every registrar: platform, core and module alike.
        /// </summary>
        public void Load(IModuleRegistrar platformRegistrar, bool isDevelopment)
        {
            RegisterUnity(platformRegistrar, isDevelopment);
        }

        public void Initialize()
        {
            UpdateDeviceConfiguration();
        }

        /// <summary>
        /// Replaces the holder's configuration with tables built in code on each call; adding an
        /// electronic or product type means adding an entry to one of the two dictionaries.
        /// </summary>
        private void UpdateDeviceConfiguration()
        {
            // Resolved from the main container, so one of the registrars run by Load must have
            // registered the holder.
            var portfolioConfigurationHolder = IoCContainer.Resolve<IPortfolioConfigurationHolder>();

            // Define product portfolio version
            int portfolioVersion = 1;
            
            // Handle new  Electronic
            Dictionary<ElectronicType, PortfolioConfigurationSystemsDto> electronicsConfiguration =
                new Dictionary<ElectronicType, PortfolioConfigurationSystemsDto>
                {
                    {
                        /*MR-E-2*/
                        new ElectronicType("MR-E-2"),
                        new PortfolioConfigurationSystemsDto(new List<long> {1, 2, 3, 5}.ToImmutableList(),
                            new List<long> {0x0D}.ToImmutableList())
                    },
                    {
                        /*XPR-Driver*/
                        new ElectronicType("XPR-Driver"),
                        new PortfolioConfigurationSystemsDto(new List<long> {2}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /*Gardasoft-Driver*/
                        new ElectronicType("Gardasoft-Driver"),
                        new PortfolioConfigurationSystemsDto(new List<long> {1, 2}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /*GenICamCamera*/
                        new ElectronicType("GenICamCamera"),
                        new PortfolioConfigurationSystemsDto(new List<long> {1, 2}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /*GenICamGardasoftSetup*/
                        new ElectronicType("GenICamGardasoftSetup"),
                        new PortfolioConfigurationSystemsDto(new List<long> {1}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /*FoVSetup*/
                        new ElectronicType("FoVSetup"),
                        new PortfolioConfigurationSystemsDto(new List<long> {1 }.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    }, {
                        /*ICC-4c/PWM*/
                        new ElectronicType("ICC-4c/PWM"),
                        new PortfolioConfigurationSystemsDto(new List<long> {1001, 1002, 1003}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    }
                };

            // Handle new  ProductType
            Dictionary<ProductType, PortfolioConfigurationSystemsDto> productTypesConfiguration =
                new Dictionary<ProductType, PortfolioConfigurationSystemsDto>
                {
                    {
                        /* "MR-15-30" */
                        new ProductType("MR-15-30"),
                        new PortfolioConfigurationSystemsDto(ImmutableList<long>.Empty,
                            new List<long> {6, 7, 9, 10, 12, 14}.ToImmutableList())
                    },
                    {
                        /* "XPR-Actuator (XPR-Driver)" */
                        new ProductType("XPR-Actuator (XPR-Driver)"),
                        new PortfolioConfigurationSystemsDto(new List<long> {1, 3}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /* "XPR-20 (XPR-Driver)" */
                        new ProductType("XPR-20 (XPR-Driver)"),
                        new PortfolioConfigurationSystemsDto(new List<long> {1, 3}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /* "XPR-25 (XPR-Driver)" */
                        new ProductType("XPR-25 (XPR-Driver)"),
                        new PortfolioConfigurationSystemsDto(new List<long> {1, 3}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /* "XPR-33 (XPR-Driver)" */
                        new ProductType("XPR-33 (XPR-Driver)"),
                        new PortfolioConfigurationSystemsDto(new List<long> {1, 3}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /* "XPR-9-2P (XPR-Driver)" */
                        new ProductType("XPR-9-2P (XPR-Driver)"),
                        new PortfolioConfigurationSystemsDto(new List<long> {1, 3}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /* "EL-10-30 (Gardasoft)" */
                        new ProductType("EL-10-30 (Gardasoft)"),
                        new PortfolioConfigurationSystemsDto(new List<long> {3, 4}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /* "EL-10-30-C (Gardasoft)" */
                        new ProductType("EL-10-30-C (Gardasoft)"),
                        new PortfolioConfigurationSystemsDto(new List<long> {3, 4}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /* "EL-10-30-TC (Gardasoft)" */
                        new ProductType("EL-10-30-TC (Gardasoft)"),
                        new PortfolioConfigurationSystemsDto(new List<long> {3, 4}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /* "EL-16-40-TC (Gardasoft)" */
                        new ProductType("EL-16-40-TC (Gardasoft)"),
                        new PortfolioConfigurationSystemsDto(new List<long> {3, 4}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /* "EL-16-40-OF (Gardasoft)" */
                        new ProductType("EL-16-40-OF (Gardasoft)"),
                        new PortfolioConfigurationSystemsDto(new List<long> {3, 4}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /* "Unknown lens (Gardasoft)" */
                        new ProductType("Unknown lens (Gardasoft)"),
                        new PortfolioConfigurationSystemsDto(new List<long> {3, 4}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /*"EL-10-30-C (ICC-4c/PWM)"*/
                        new ProductType("EL-10-30-C (ICC-4c/PWM)"),
                        new PortfolioConfigurationSystemsDto(new List<long> {1, 2, 7, 6, 5}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /*"EL-10-30-TC (ICC-4c/PWM)"*/
                        new ProductType("EL-10-30-TC (ICC-4c/PWM)"),
                        new PortfolioConfigurationSystemsDto(new List<long> {1, 2, 7, 6, 5}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /*"EL-12-30-TC (ICC-4c/PWM)"*/
                        new ProductType("EL-12-30-TC (ICC-4c/PWM)"),
                        new PortfolioConfigurationSystemsDto(new List<long> {1, 2, 7, 6, 5}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /*"EL-16-40-TC (ICC-4c/PWM)"*/
                        new ProductType("EL-16-40-TC (ICC-4c/PWM)"),
                        new PortfolioConfigurationSystemsDto(new List<long> {1, 2, 7, 6, 5}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /*"Unknown lens (ICC-4c/PWM)"*/
                        new ProductType("Unknown lens (ICC-4c/PWM)"),
                        new PortfolioConfigurationSystemsDto(ImmutableList<long>.Empty,
                            ImmutableList<long>.Empty)
                    },
                    {
                        /*"XPR-20 (ICC-4c/PWM)"*/
                        new ProductType("XPR-20 (ICC-4c/PWM)"),
                        new PortfolioConfigurationSystemsDto(new List<long> {3, 6, 4}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /*"XPR-25 (ICC-4c/PWM)"*/
                        new ProductType("XPR-25 (ICC-4c/PWM)"),
                        new PortfolioConfigurationSystemsDto(new List<long> {3, 6, 4}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /*"XPR-33 (ICC-4c/PWM)"*/
                        new ProductType("XPR-33 (ICC-4c/PWM)"),
                        new PortfolioConfigurationSystemsDto(new List<long> {3, 6, 4}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                    {
                        /*"XPR-9-2P (ICC-4c/PWM)"*/
                        new ProductType("XPR-9-2P (ICC-4c/PWM)"),
                        new PortfolioConfigurationSystemsDto(new List<long> {3, 6, 4}.ToImmutableList(),
                            ImmutableList<long>.Empty)
                    },
                };


            // Each entry holds a main and an other list of system ids. MR-15-30 has only other
            // systems, so GetMainSystems gives it nothing while GetAvailableSystems gives 6, 7, 9,
            // 10, 12, 14. Unknown lens (ICC-4c/PWM) has both lists empty and so answers like an
            // unknown type.
            PortfolioConfigurationDto configuration = new PortfolioConfigurationDto(portfolioVersion,
                electronicsConfiguration, productTypesConfiguration);
            // The holder keeps a reference to this object, so lookups see these tables from now
            // on.
            portfolioConfigurationHolder.UpdateConfiguration(configuration);
        }

        /// <summary>
        /// The order matters: the main container must exist before any registrar runs. The shared
        /// singleton is registered last, when all module contexts are in the main container and can
        /// receive it. In Unity a later unnamed registration of a type replaces an earlier one, so
        /// the core registrar can override the platform registrar's choices.
        /// </summary>
        private void RegisterUnity(IModuleRegistrar platformRegistrar, bool isDevelopment)
        {
            IoCContainer = new UnityContainer();

            // Register core module
            platformRegistrar.Register(IoCContainer, isDevelopment);
            var platformCoreRegistrar = new PlatformCoreRegistrar();
            platformCoreRegistrar.Register(IoCContainer, isDevelopment);

            RegisterModulesUnity(isDevelopment);

            // Register singletons across possible new modules
            RegisterSingletonAcrossModules(new PollingPauseManager() as IPollingPauseManager);
        }

        /// <summary>
        /// The module contexts that RegisterModulesUnity registered, so the module folders are not
        /// scanned again.
        /// </summary>
        private void RegisterSingletonAcrossModules<TType>(TType instance)
        {
            // Register instance in main unity container
            // Needed to register instances even to former modules
            IoCContainer.RegisterInstance(instance);

            // ResolveAll returns only named registrations, which is why RegisterModulesUnity names
            // each module context by its id.
            foreach (var moduleContext in IoCContainer.ResolveAll<ModuleContextDto>())
            {
                // Module containers are separate from the main one, so without this a module would
                // not see the shared instance.
                moduleContext.Context.RegisterInstance(instance);
            }
        }

        /// <summary>
        /// Each module gets a new, independent container rather than a child of the main one; only
        /// what RegisterPlatformsServices and RegisterSingletonAcrossModules put in it is shared.
        /// </summary>
        private void RegisterModulesUnity(bool isDevelopment)
        {
            foreach (var module in LoadModules())
            {
                // The id from the module's MEF metadata becomes its electronic type.
                var moduleContext = new ModuleContextDto(new UnityContainer(), new ElectronicType(module.Id));

                // Named by the type string so that ResolveAll finds it; two modules with the same
                // id would leave only the later context under that name.
                IoCContainer.RegisterInstance(moduleContext.Id.Type, moduleContext);

                // Register module container
                module.Register(moduleContext.Context, isDevelopment);

                // register core services in the module
                RegisterPlatformsServices(moduleContext);
            }
        }

        private static void RegisterPlatformsServices(ModuleContextDto moduleContext)
        {
            // Lets code in the module resolve its own context.
            moduleContext.Context.RegisterInstance(moduleContext);
            // One ContextResolver per module container; after creating it, Unity calls its
            // PostConstructor with that module container.
            moduleContext.Context.RegisterType(typeof(IContextResolver), typeof(ContextResolver), new ContainerControlledLifetimeManager(),
                new InjectionMethod("PostConstructor", new object[] { moduleContext.Context }));
        }

        private IList<IModuleRegistrar> LoadModules()
        {
            // The folder beside the executable, whatever the working directory; a missing folder
            // makes Directory.GetDirectories throw.
            string modulesDirectory = Path.Combine(AppContext.BaseDirectory, "Modules");
            // ToList runs the whole folder scan here, so every module is composed, logged and
            // listed in LoadedModules before any of them registers.
            return LoadModules(modulesDirectory).ToList();
        }

        private IEnumerable<IModuleRegistrar> LoadModules(string path)
        {
            // Each direct subfolder is one module. Files lying in Modules itself are not looked
            // at, and GetDirectories does not define the folder order.
            var directories = Directory.GetDirectories(path);
            foreach (var directory in directories)
            {
                // Overwrites Registrators with this folder's exports, or with null when
                // composition fails.
                ComposeRegistrar(directory);

                // A folder with no exported registrar, or one whose composition failed, is logged
                // and skipped rather than stopping the load.
                if (Registrators == null || !Registrators.Any())
                {
                    Logger.Warn("Module not recognized");
                    continue;
                }

                // Single requires exactly one registrar per folder; two would throw and end the
                // load.
                var moduleToLoad = Registrators.Single();
                Logger.Info($"Module name: {moduleToLoad.Metadata.Id}, Version: {moduleToLoad.Metadata.Version}");
                // The module id is recorded in the shared LoadedModules list.
                EvmeVoConstants.LoadedModules.Add(moduleToLoad.Metadata.Id);

                // Value makes MEF create the registrar instance now.
                yield return moduleToLoad.Value;
            }
        }

        private void ComposeRegistrar(string moduleDirectory)
        {
            // The DLLs of the folder, as DirectoryCatalog loads them, but each through its loadable
            // types: a module's views cannot load where WPF is absent, and its registrar still can.
            var aggregateCatalog = new AggregateCatalog(Directory.GetFiles(moduleDirectory, "*.dll")
                .Select(file => new TypeCatalog(AbstracModuleRegistrar.GetLoadableTypes(new AssemblyCatalog(file).Assembly))));
            // A fresh composition container per folder keeps one module's exports from mixing with
            // another's.
            var compositionContainer = new CompositionContainer(aggregateCatalog);

            try
            {
                // ComposeParts satisfies the ImportMany on this object, setting Registrators to
                // every IModuleRegistrar export found in the folder's types.
                compositionContainer.ComposeParts(this);
            }
            catch (Exception ex)
            {
                // Cleared so that LoadModules skips this folder instead of reusing the registrars
                // of the previous one.
                Registrators = null;
                HandleInitializationException(ex);
            }
        }

        /// <summary>
        /// Logs the failure; for a ReflectionTypeLoadException each loader exception is logged too,
        /// since they carry the reasons individual types failed to load.
        /// </summary>
        private void HandleInitializationException(Exception exception)
        {
            Logger.Error("Error occured while loading modules.", exception);
            if (exception is ReflectionTypeLoadException)
            {
                var reflectionTypeLoadException = exception as ReflectionTypeLoadException;
                foreach (var ex in reflectionTypeLoadException.LoaderExceptions)
                {
                    Logger.Error("Loader exception error.", ex);
                }
            }
        }
    }
}
