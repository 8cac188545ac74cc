/*
 * Provides UI helpers for tank projects: a lazily created shared instance that carries the current
 * language, conversion of a project's stored schema image bytes into an Image source, and mapping
 * of a project's load kind to Deformationskennwerte.ETypeOfZeitverlaufsArt. The static methods log
 * through a static logger that is resolved only on the first Instance access.
 */
using System;
using System.Reflection;
using System.Windows.Controls;
using Telvibex.Common.Logics;
using Telvibex.Common.Wpf;
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using VelvaTra.Tank.Domain;

namespace VelvaTra.Tank.Ui
{
    public class TankUiHelper
    {
        #region Member

        private static TankUiHelper instance;
        private static ILoggingService loggingService;

        #endregion

        #region Properties

        /// <summary>
        /// Liefert eine Instanz der <see cref="TankUiHelper" /> Klasse.
        /// </summary>
        /// <value>Die Instanz.</value>
        public static TankUiHelper Instance
        {
            get
            {
                // The instance is created on first access without locking. The logger is resolved
                // in the same step, so the static methods log nothing until Instance has been read
                // once.
                if (instance == null)
                {
                    instance = new TankUiHelper();
                    loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
                }

                return instance;
            }
        }

        /// <summary>
        /// Fordert die aktuelle Sprache an oder legt sie fest.
        /// </summary>
        /// <value>Die Sprache.</value>
        public string Language { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// erstellt eine Bildview, wenn im Projekt abgelegt
        /// </summary>
        /// <param name="project"></param>
        public static void CreateAndSetSchemaImageSourceFromProjectData(TankProject project, ref Image image)
        {
            try
            {
                // The old picture is cleared first, so a project without image bytes, or a
                // conversion that throws, leaves the control empty.
                image.Source = null;
                if (project?.SchemaImageBytes == null)
                {
                    return;
                }

                // The bytes are decoded into an image source and then rendered to a
                // RenderTargetBitmap, which becomes the displayed source.
                var imgSource = Images.CreateImageFromBytes(project.SchemaImageBytes);
                image.Source = Images.CreateRenderTargetBitmapFromImageSource(imgSource);
            }
            catch (Exception exc)
            {
                loggingService?.ErrorFormat(typeof(TankUiHelper),
                    MethodBase.GetCurrentMethod()?.Name + ": " + exc.Message);
            }
        }

        /// <summary>
        /// Ermittelt die Zeitverlaufsart des Projekts.
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        public static Deformationskennwerte.ETypeOfZeitverlaufsArt 
            GetTypeOfZeitverlaufsArt(TankProject project)
        {
            // Any project without a static load counts as intermittent, which matches
            // TankInteractor.Calculation, where static takes precedence. The project itself must
            // not be null.
            if(project.BelastungStatisch == null)
                return Deformationskennwerte.ETypeOfZeitverlaufsArt.intermittierend_unterbrochen;
                      
            return Deformationskennwerte.ETypeOfZeitverlaufsArt.statisch_ruhend;
        }

        #endregion
    }
}
