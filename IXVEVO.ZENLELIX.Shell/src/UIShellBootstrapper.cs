using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;
using System.Reflection;
using Caliburn.Micro;
using IXVEVO.ZENLELIX.Contracts;
using NLog;
using Caliburn.Micro.Recipes.Filters.Framework;

namespace IXVEVO.ZENLELIX.Shell {
    public class UIShellBootstrapper : Bootstrapper<IShell> {
        private static readonly Logger Log = NLog.LogManager.GetLogger("UIShellBootstrapper");
        private CompositionContainer m_container;

        static UIShellBootstrapper(){
            // The static constructor hooks the filter framework once, before the first
            // bootstrapper is created.
            FilterFrameworkCoreCustomization.Hook();     
        }

        /// <summary>
        /// Loads only files matching syvavex*.dll next to this assembly, by full path. A file that
        /// fails to load throws into SelectAssemblies, which logs it and keeps the entry assembly
        /// and the extensions loaded before that file.
        /// </summary>
        private IEnumerable<Assembly> GetExtensions() {
            List<Assembly> extensionList = new List<Assembly>();

            //Application startup locations e.g. c:\...\zenlelix_source\source\sampleapp
            string dll_path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (Directory.Exists(dll_path)) {
                //Load extensions into the Assembly list.
                //Assembly list contains all physical dll location.
                extensionList.AddRange(Directory.GetFiles(dll_path, "syvavex*.dll").Select(Assembly.LoadFile));
            }
            return extensionList;
        }

        protected override IEnumerable<Assembly> SelectAssemblies() {
            List<Assembly> assemblyList = new List<Assembly>();
            try {
                //Application path startup location
                //Returns (entry assembly) for this process, the first executable (exe) that is executed
                // The entry assembly goes first, so the shell's own exports are always part of the
                // catalog.
                assemblyList.Add(Assembly.GetEntryAssembly());

                //add assemblies to list
                assemblyList.AddRange(GetExtensions());

                return assemblyList;
            }
            catch (Exception e) {
                //no further extensions
                Log.Error(e, "Could not load an extension assembly.");
                return assemblyList;
            }
        }

        protected override void Configure() {
            try {
                //Get catalog object of the container
                //create catalog to search for exports
                //AssemblyCatalog accepts an assembly that it will expose as a catalog
                //OfType filters the elements of an IEnumerable based on a specified type
                m_container = new CompositionContainer(
                    new AggregateCatalog(
                        AssemblySource.Instance
                            .Where(x => x != null)
                            .Select(x => new AssemblyCatalog(x)).OfType<ComposablePartCatalog>()));

                var batch = new CompositionBatch();

                //container named values
                batch.AddExportedValue<IWindowManager>(new WindowManager());
                batch.AddExportedValue<IEventAggregator>(new EventAggregator());
                // The container exports itself, so parts can import it to compose further parts.
                batch.AddExportedValue<CompositionContainer>(m_container);

                //compose the batch into the container
                m_container.Compose(batch);
            }
            catch (ReflectionTypeLoadException rtle) {
                foreach(Exception e in rtle.LoaderExceptions) {
                    Log.Error(e, "Could not load a type for composition.");
                }
            }
        }

        /// <summary>
        /// A non-empty key takes priority over the type's contract name.
        /// </summary>
        protected override object GetInstance(Type serviceType, String key) {
            //Gets a contract name for the given type and metadata
            string contract = String.IsNullOrEmpty(key) ? AttributedModelServices.GetContractName(serviceType) : key;

            //IEnumerable collection of the specified type, containing the metadata from the specified export attribute
            //looks for (exports of) type object
            var instances = m_container.GetExportedValues<object>(contract);

            // If several exports match, the first one wins; none at all throws.
            if (instances.Count() > 0) {
                return instances.First();
            }

            throw new Exception(String.Format("Could not locate any instances of contract {0}.", contract));
        }

        /// <summary>
        /// Returns an empty sequence when nothing is exported for the contract.
        /// </summary>
        protected override IEnumerable<object> GetAllInstances(Type serviceType) {
            //get exported values
            return m_container.GetExportedValues<object>(AttributedModelServices.GetContractName(serviceType));
        }

        protected override void BuildUp(Object instance) {
            // Imports are set once; later catalog changes do not reach this instance.
            AttributedModelServices.SatisfyImportsOnce(m_container, instance);
        }
    }
}
