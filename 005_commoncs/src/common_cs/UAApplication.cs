/*
 * Saves and restores a WinForms window's position, outer size and maximized state for each module
 * and user, and loads or records a visual style file. SaveSizesAndPositions2 writes the form's
 * bounds to an XML config file, and LoadSizesAndPositions2 reads them back. Both get the file path
 * from GetConfigFilePath, which builds it from the local application data folder, the user's
 * StrKuerzel and the module name. When that file is missing, LoadSizesAndPositions2 falls back to
 * module-specific values held in the user context. LoadSizesAndPositions3 restores the same kind
 * of state from a semicolon-separated string instead of a file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dralalio.Context;

namespace common_cs;

public class UAApplication
{
    /// <summary>
    /// Plain data object that SaveSizesAndPositions2 writes and LoadSizesAndPositions2 reads back
    /// through CXmlSerializer.
    /// </summary>
    public class UAAppSettings
    {
        public int Location_X { get; set; } //!< X-Position
        public int Location_Y { get; set; } //!< Y-Position
        public int Width { get; set; } //!< Breite des Fensters
        public int Height { get; set; } //!< Hoehe des Fensters
        public bool IsMaximized { get; set; } //!< Maximize Status
        public UAAppSettings() // constructor required for xml serialization
        {
        }

        public UAAppSettings(int X, int Y, int nWidth, int nHeight, bool bIsMaximized)
        {
            Location_X = X;
            Location_Y = Y;
            Width = nWidth;
            Height = nHeight;
            IsMaximized = bIsMaximized;
        }
    }

    /// <summary>
    /// Stores the outer Size, which LoadSizesAndPositions2 applies to Size, so the restored
    /// outer size is the saved outer size.
    /// </summary>
    public static bool SaveSizesAndPositions2(Form form, UniarchModul modul, CUserContext userContext,
        bool bIsMaximized)
    {
        // Load builds its path the same way, so a saved file is found again only for the same
        // module and user abbreviation.
        string configFilePath = GetConfigFilePath(modul, userContext);
        return UAManagement.Serializer.CXmlSerializer.Serialize<UAAppSettings>(
            new UAAppSettings(form.Location.X, form.Location.Y, form.Size.Width, form.Size.Height,
                bIsMaximized), configFilePath);
    }

    static string GetConfigFilePath(UniarchModul modul, CUserContext userContext)
    {
        var sAppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TORDALIO", "Dralalio");
        // The folder is created before the path is returned, so the first save has a directory to
        // write into.
        if (!Directory.Exists(sAppDataPath))
            Directory.CreateDirectory(sAppDataPath);

        // For example, abbreviation "ab" and module UD give "ab_App_UD.config" inside that folder.
        return Path.Combine(sAppDataPath, $"{userContext.Data.StrKuerzel}_App_{modul.ToString()}.config");
        
    }
    
    public static bool LoadSizesAndPositions2(Form form, UniarchModul modul, CUserContext userContext)
    {
        // These defaults (1100x650 at 0,0, not maximized) stay in effect when no file exists and
        // the module is UA, HVE or any module the switch does not list.
        int nPosH = 650;
        int nPosW = 1100;
        int nPosX = 0;
        int nPosY = 0;
        bool bIsMaximized = false;

        string configFilePath = GetConfigFilePath(modul, userContext);
        if (!File.Exists(configFilePath))
        {
            switch (modul)
            {
                case UniarchModul.UA:
                case UniarchModul.HVE:
                    break;
                case UniarchModul.UD:
                    nPosX = userContext.Data.AppSettings.UD_Location_X;
                    nPosY = userContext.Data.AppSettings.UD_Location_Y;
                    nPosW = userContext.Data.AppSettings.UD_Width;
                    nPosH = userContext.Data.AppSettings.UD_Height;

                    // The maximized state comes from a separate flag on the context data, not from
                    // AppSettings.
                    if (userContext.Data.UD_IsMaximized)
                        bIsMaximized = true;
                    break;
                case UniarchModul.UC:
                    nPosX = userContext.Data.AppSettings.UC_Location_X;
                    nPosY = userContext.Data.AppSettings.UC_Location_Y;
                    nPosW = userContext.Data.AppSettings.UC_Width;
                    nPosH = userContext.Data.AppSettings.UC_Height;

                    if (userContext.Data.UC_IsMaximized)
                        bIsMaximized = true;
                    break;
            }
        }
        else
        {
            UAAppSettings appSettings= null;
            try
            {                            
                appSettings = UAManagement.Serializer.CXmlSerializer.Deserialize<UAAppSettings>(configFilePath);                                
            }
            catch (Exception ex)
            {
                // If the file exists but cannot be deserialized, the form is left unchanged and
                // false is returned, while a missing file still applies the defaults.
                return false;
            }

            nPosX = appSettings.Location_X;
            nPosY = appSettings.Location_Y;
            nPosW = appSettings.Width;
            nPosH = appSettings.Height;

            if (appSettings.IsMaximized)
                bIsMaximized = true;
        }

        // Location and size are set before maximizing, so they become the normal bounds the window
        // returns to when it is restored from maximized.
        form.Location = new Point(nPosX, nPosY);
        form.Size = new Size(nPosW, nPosH);
        if (bIsMaximized)
            form.WindowState = FormWindowState.Maximized;

        return true;
    }    

    public static bool LoadStyle(UniarchModul modul, CUserContext userContext)
    {
        // load styles            
        try
        {
            // The style is loaded only when the OEM type is UNDEFINED; otherwise nothing is loaded
            // and true is still returned. An exception from StyleManager.Load gives false.
            if (userContext.Data.SystemContext.Data.OEM == UAManagement.OEM_TYPE.UNDEFINED)
            {
                Infragistics.Win.AppStyling.StyleManager.Load(userContext.Data.VIEW_UASTYLE);
            }
        }
        catch (Exception ex)
        {
            return false;
        }

        return true;
    }

    public static bool SaveStyle(CUserContext userContext, UniarchModul modul, string strStyleFile)
    {
        try
        {
            // Only the file name is stored here; LoadStyle later passes VIEW_UASTYLE to
            // StyleManager.Load.
            userContext.Data.VIEW_UASTYLE = strStyleFile;
        }
        catch (Exception ex)
        {
            return false;
        }
        return true;
    }

    public static void LoadSizesAndPositions3(Form formMain, string sWndSettings)
    {
        if (formMain != null)
        {
            if (formMain != null && (string.IsNullOrEmpty(sWndSettings) == false))
            {
                // The expected format is "x,y;width,height;maximized". For example,
                // "10,20;800,600;0" puts the form at (10,20) with a size of 800x600. A number that
                // does not parse becomes 0, because TryParse sets its out value to 0 on failure.
                string[] sSettings = sWndSettings.Split(new char[] { ';' });

                // get the location
                string[] sPoints = sSettings[0].Split(new char[] { ',' });

                int nPosX;
                int.TryParse(sPoints[0], out nPosX);

                int nPosY;
                int.TryParse(sPoints[1], out nPosY);

                Point point = new Point(nPosX, nPosY);

                // get the size
                string[] sSize = sSettings[1].Split(new char[] { ',' });                

                int nWidth;
                int.TryParse(sSize[0], out nWidth);

                int nHeight;
                int.TryParse(sSize[1], out nHeight);

                Size size = new Size(nWidth, nHeight);

                // get the chiled state
                string sMaximized = sSettings[2];

                // Only the exact string "1" maximizes. In that case location and size are not
                // applied at all, unlike in LoadSizesAndPositions2.
                if (sMaximized == "1")
                {
                    formMain.WindowState = FormWindowState.Maximized;
                }
                else
                {
                    formMain.Location = point;
                    formMain.Size = size;
                }
            }
        }
    }
}
