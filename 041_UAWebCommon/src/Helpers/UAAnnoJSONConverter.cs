/*
 * Converts annotation layers into a client-side item tree and back. ConvertToClientLayers builds
 * one ClientLayer per layer. Its Name carries semicolon-separated "KEY:value" attributes: GUID,
 * EDIT, TAG and TYPE. Its Items hold a bounding path, a hidden text item, an author text and
 * sometimes a raster image. ConvertToJSON serialises these layers as nested [type, properties]
 * pairs under a root layer named ANNO_ITEMS_GROUP, and the string overload of
 * ConvertToClientLayers parses that shape back. MergeClientAnnotations applies the parsed layers
 * to the annotation manager: it matches notes by GUID, creates notes it cannot find and removes
 * notes the client no longer lists. Font sizes are multiplied by 1.5 on the way out and divided by
 * 1.5 on the way in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Dralalio.UAAnnotations;
using UAWebCommon.ObjectModel;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Drawing.Drawing2D;
using System.Globalization;
using UAWebCommon.DocAccess;
using Interfaces = UAManagement.Interfaces;

namespace UAWebCommon.Helpers
{
    /// <summary>
    /// Every member is static, so calls share no state beyond the layers and manager passed in as
    /// arguments.
    /// </summary>
    public class UAAnnoJSONConverter
    {
        /// <summary>
        /// Produces exactly one ClientLayer per input layer, in input order. A null annoEditRights
        /// means no edit restriction. docSize is used only for overlay image layers. An empty
        /// sGlobalTag adds no TAG attribute, because AddAttribute ignores empty values.
        /// </summary>
        public static ClientLayer[] ConvertToClientLayers(Dralalio.UAAnnotations.Layer[] uaLayers, AnnoAccessRights annoEditRights = null, Size? docSize = null, string sGlobalTag = "")
        {
            var resultList = new List<ClientLayer>();
            foreach (var l in uaLayers)
            {
                var cl = new ClientLayer();

                // The GUID attribute is what MergeClientAnnotations later uses to find the
                // matching server note, so every client layer gets one, even if it has to be
                // freshly generated.
                if (string.IsNullOrEmpty(l.LayerGUID))
                    AddAttribute(cl, "GUID", Guid.NewGuid().ToString());
                else
                    AddAttribute(cl, "GUID", l.LayerGUID);

                //Bouding-Box
                var cpBounding = new ClientPath();
                // The item names used as dictionary keys (BASE_BOX, HIDDEN_TEXT, RASTER_LAYER,
                // AUTOR) are looked up by these exact strings in MergeClientAnnotations, so both
                // sides must change together.
                cpBounding.Name = "BASE_BOX";
                cl.Items.Add(cpBounding.Name, cpBounding);

                //Points are in an odd order for the opentext webviewer!!!!!
                Point[] segments = new Point[4];
                // An overlay image with a known document size gets a box spanning the whole page.
                // For example, a docSize of 800x600 gives (0,600), (0,0), (800,0), (800,600).
                if (l.AnnoType == Interfaces.ANNENUM.OVERLAY_IMAGE_LAYER
                    && docSize != null)
                {
                    //On the next change by OpenText consider, that the page size is not transparent
                    segments[0].X = 0;
                    segments[0].Y = ((Size)docSize).Height;
                    segments[1].X = 0;
                    segments[1].Y = 0;
                    segments[2].X = ((Size)docSize).Width;
                    segments[2].Y = 0;
                    segments[3].X = ((Size)docSize).Width;
                    segments[3].Y = ((Size)docSize).Height;
                }
                else
                {
                    //Left Bottom
                    segments[0].X = l.LocationLayer.X;
                    segments[0].Y = l.LocationLayer.Y + l.Bounds.Height;

                    //Left Top
                    segments[1].X = l.LocationLayer.X;
                    segments[1].Y = l.LocationLayer.Y;

                    //Right Top
                    segments[2].X = l.LocationLayer.X + l.Bounds.Width;
                    segments[2].Y = l.LocationLayer.Y;

                    //Right Bottom
                    segments[3].X = l.LocationLayer.X + l.Bounds.Width;
                    segments[3].Y = l.LocationLayer.Y + l.Bounds.Height;
                }

                cpBounding.Segments = segments;
                cpBounding.Closed = true;
                cpBounding.Visible = l.Visible;                                      

                //Text-Item (Defaults to hidden)
                var cpText = new ClientPointText();
                // The hidden text item is always present. Which fields it carries depends on the
                // type switch below, and MergeClientAnnotations reads it back for REMARK, text and
                // highlight layers.
                cpText.Name = "HIDDEN_TEXT";
                cl.Items.Add(cpText.Name, cpText);

                //Edit-Rights
                bool bIsReadOnlyAnnotation = false;
                // Null rights or UNRESTRICTED leave the layer editable. READONLY always locks it.
                // OWN_TIME_LIMETED starts locked and unlocks only if the author text parses and
                // matches. Any other mode leaves the layer editable.
                if (annoEditRights != null && annoEditRights.Mode != AccessMode.UNRESTRICTED)
                {
                    if (annoEditRights.Mode == AccessMode.READONLY)
                    {
                        bIsReadOnlyAnnotation = true;
                    }
                    else if (annoEditRights.Mode == AccessMode.OWN_TIME_LIMETED)
                    {
                        bIsReadOnlyAnnotation = true;
                        var sAuthorText = (l as AutorLayer).AutorText;
                        try
                        {
                            string sAnnoKuerzel;
                            // Takes the two-character code from the author text. If the text
                            // starts with "[", the code is characters 1 and 2. Otherwise it is the
                            // two characters after the first "(". If there is no "(", IndexOf
                            // gives -1, and adding 1 selects the first two characters.
                            if (sAuthorText.StartsWith("["))
                            {
                                sAnnoKuerzel = sAuthorText.Substring(1, 2);
                            }
                            else
                            {
                                sAnnoKuerzel = sAuthorText.Substring(sAuthorText.IndexOf("(") + 1, 2);
                            }

                            string sDate;
                            // The date is everything from the last "(" to the end, parentheses
                            // included. Without a "(", the last 14 characters are wrapped in
                            // parentheses, which is the length of the "dd.MM.yy HH:mm" form.
                            var posDate = sAuthorText.LastIndexOf("(");
                            if (posDate >= 0)
                            {
                                sDate = sAuthorText.Substring(posDate);
                            }
                            else
                            {
                                sDate = "(" + sAuthorText.Substring(sAuthorText.Length - 14) + ")";
                            }
                            var formats = new string[] { "(dd.MM.yy HH:mm:ss)", "(dd.MM.yy HH:mm)" };
                            DateTime annoDate;                            
                            // Parsing uses the German culture and only the two exact formats. A
                            // failed parse leaves the layer read-only. Any exception, such as
                            // Substring on a text shorter than expected, is caught below and also
                            // locks the layer.
                            if (DateTime.TryParseExact(sDate, formats, new CultureInfo("de-DE"), DateTimeStyles.None, out annoDate))
                            {
                                // The layer becomes editable only when the code equals
                                // OwnerKuerzel and the annotation date is not earlier than
                                // CanEditFrom.
                                bIsReadOnlyAnnotation = annoEditRights.OwnerKuerzel != sAnnoKuerzel || annoEditRights.CanEditFrom > annoDate;
                            }
                        }
                        catch
                        {
                            bIsReadOnlyAnnotation = true;
                        }                        
                    }                    
                }

                // EDIT is written only for locked layers. MergeClientAnnotations checks for the
                // "EDIT:READ_ONLY" token and then skips every update to that layer.
                if (bIsReadOnlyAnnotation)
                    AddAttribute(cl, "EDIT", "READ_ONLY");

                //Tag-Anchor
                AddAttribute(cl, "TAG", sGlobalTag);

                //Flags
                var anTypeValue = l.AnnoType;
                // A locked text, open-rect-text or redaction layer is sent as HIGHLIGHT. Both the
                // TYPE attribute and the switch below then follow the HIGHLIGHT path for it.
                if (bIsReadOnlyAnnotation && IsTextBasedAnno(anTypeValue))
                    anTypeValue = Interfaces.ANNENUM.HIGHLIGHT;

                // TYPE
                AddAttribute(cl, "TYPE", anTypeValue.ToString());
                switch (anTypeValue)
                {
                    case Interfaces.ANNENUM.HIGHLIGHT:
                        //Background
                        try
                        {
                            // The rendered image is fetched only when none is cached. Failures are
                            // swallowed, so a layer that cannot be rendered falls back to the
                            // text-only branch below.
                            if (l.BackUpImage == null)
                                l.BackUpImage = l.Manager.GetImageFromLayer(l);
                        }
                        catch
                        {

                        }

                        //If now image is found, than we know, that we have to stamp the
                        //browser text layer
                        if (l.BackUpImage == null)
                        {
                            // Without an image, the box is made invisible and the text item shows
                            // the layer text in its colour and font. ConvertToJSON writes
                            // fillColor as #RRGGBB without alpha, so Opacity 0 is what actually
                            // hides the box on the client.
                            cpBounding.FillColor = Color.FromArgb(0, 255, 255, 255);
                            cpBounding.Opacity = 0;

                            cpText.FillColor = ((l as TextLayer).BrushTextLayer.Color);
                            cpText.Content = (l as TextLayer).TextControl.Text;
                            cpText.Font = (l as TextLayer).TextFont.Name;
                            // The size is multiplied by 1.5 and formatted in the current culture.
                            // Commas are then swapped for dots so the client always sees a dot
                            // separator. For example, 10.5 pt gives "15,75" under German
                            // formatting, which becomes "15.75".
                            cpText.FontSize = ((l as TextLayer).TextFont.SizeInPoints * 1.5f).ToString().Replace(",", ".");
                        }
                        else
                        {
                            cpBounding.FillColor = Color.FromArgb(0, 255, 255, 255);
                            cpBounding.Opacity = 0;

                            cpText.Content = (l as TextLayer).TextControl.Text;
                            cpText.Font = (l as TextLayer).TextFont.Name;
                            cpText.FontSize = ((l as TextLayer).TextFont.SizeInPoints * 1.5f).ToString().Replace(",", ".");
                            cpText.FillColor = Color.FromArgb(0, 255, 255, 255);
                            // With an image, the text item still carries content and font but is
                            // hidden, and the raster item below carries the visible rendering.
                            cpText.Visible = false;
                            cpText.Opacity = 0;

                            Image imgText = l.BackUpImage;                          

                            ClientRaster cr = new ClientRaster();
                            // The matrix scales image pixels to the layer bounds and translates to
                            // the layer centre, using integer halves of the bounds. For example,
                            // bounds 200x100 at (10,20) with a 400x200 image give scale 0.5, 0.5
                            // and centre (110,70).
                            double scaleX = ((double)l.Bounds.Width) / imgText.Width;
                            double scaleY = ((double)l.Bounds.Height) / imgText.Height;
                            cr.Matrix = new double[6] { scaleX, 0, 0, scaleY, (l.LocationLayer.X + l.Bounds.Width / 2), (l.LocationLayer.Y + l.Bounds.Height / 2) };
                            cr.Name = "RASTER_LAYER";      
                            if (imgText != null)
                            {
                                var ap = new UAXMLPicture();
                                // The image goes out as a PNG data URI. MergeClientAnnotations
                                // strips this exact prefix before decoding.
                                cr.Source = "data:image/png;base64," + ap.ImageToBase64(imgText, System.Drawing.Imaging.ImageFormat.Png);
                            }

                            cl.Items.Add(cr.Name, cr);                           

                            // The cached image is disposed and cleared after encoding, so the next
                            // conversion fetches it again from the manager.
                            l.BackUpImage.Dispose();
                            l.BackUpImage = null;
                        }
                        break;
                    case Interfaces.ANNENUM.TEXT:
                    case Interfaces.ANNENUM.TEXT_IN_OPEN_RECT:
                    // The text types send the background colour on the box and the text colour,
                    // content and font on the text item.
                    case Interfaces.ANNENUM.REDACTION:
                        //Background
                        cpBounding.FillColor = (l as BackgroundLayer).BackgroundColor;

                        //Text
                        cpText.FillColor = ((l as TextLayer).BrushTextLayer.Color);
                        cpText.Content = (l as TextLayer).TextControl.Text;
                        // The weight string is built from the font style. Bold alone gives "bold",
                        // italic alone gives " italic" and both give "bold italic". The leading
                        // space is harmless because the merge splits on spaces and drops empty
                        // parts.
                        string sFontWeight = "";
                        if ((l as TextLayer).TextFont.Bold)
                            sFontWeight = "bold";

                        if ((l as TextLayer).TextFont.Italic)
                            sFontWeight = sFontWeight.Trim() + " italic";

                        cpText.FontWeight = sFontWeight;
                        cpText.Font = (l as TextLayer).TextFont.Name;
                        cpText.FontSize = ((l as TextLayer).TextFont.SizeInPoints * 1.5f).ToString().Replace(",", ".");
                        break;
                    // The white redaction rectangle sends only a 30% opaque box in the highlight
                    // colour, plus a single space as text.
                    case Interfaces.ANNENUM.REDACTION_RECTANGLE_WHITE:
                        cpText.Content = " ";
                        cpBounding.FillColor = (l as HighlightLayer).HighlightColor;
                        cpBounding.Opacity = .30f;
                        break;
                    // All stamp, sign, mark-rectangle and remark types share the image path. They
                    // send a scaled PNG raster when the layer renders, and otherwise only the
                    // hidden image file name.
                    case Interfaces.ANNENUM.STAMP_APPROVED:
                    case Interfaces.ANNENUM.STAMP_DONE:
                    case Interfaces.ANNENUM.STAMP_REJECTED:
                    case Interfaces.ANNENUM.STAMP_OBSERVED:
                    case Interfaces.ANNENUM.STAMP_CONTROLED:
                    case Interfaces.ANNENUM.LAYER_SIGN:
                    case Interfaces.ANNENUM.STAMP_REVISED:
                    case Interfaces.ANNENUM.MARK_RECTANGLE:
                    case Interfaces.ANNENUM.STAMP_NEW_XP0:
                    case Interfaces.ANNENUM.STAMP_NEW_XP1:
                    case Interfaces.ANNENUM.STAMP_DELETE_XP0:
                    case Interfaces.ANNENUM.STAMP_DELETE_XP1:
                    case Interfaces.ANNENUM.STAMP_REJECT_XP0:
                    case Interfaces.ANNENUM.STAMP_REJECT_XP1:
                    case Interfaces.ANNENUM.STAMP_TRANSLATE_XP0:
                    case Interfaces.ANNENUM.STAMP_TRANSLATE_XP1:
                    case Interfaces.ANNENUM.STAMP_OBSERVE_XP0:
                    case Interfaces.ANNENUM.STAMP_OBSERVE_XP1:
                    case Interfaces.ANNENUM.STAMP_CONTROLED_XP0:
                    case Interfaces.ANNENUM.STAMP_CONTROLED_XP1:
                    case Interfaces.ANNENUM.STAMP_SIGN_XP0:
                    case Interfaces.ANNENUM.STAMP_SIGN_XP1:
                    case Interfaces.ANNENUM.STAMP_REVIEW_XP0:
                    case Interfaces.ANNENUM.STAMP_REVIEW_XP1:
                    case Interfaces.ANNENUM.STAMP_APPROVE_XP0:
                    case Interfaces.ANNENUM.STAMP_APPROVE_XP1:
                    case Interfaces.ANNENUM.REMARK:
                        //Background
                        try
                        {
                            if (l.BackUpImage == null)
                                l.BackUpImage = l.Manager.GetImageFromLayer(l);
                        }
                        catch
                        {

                        }

                        //If no image is found, than we delegate it to Opentext
                        if (l.BackUpImage == null)
                        {
                            // The file name of ImagePath, without extension, is placed in the
                            // hidden text. For REMARK, MergeClientAnnotations passes this content
                            // to CreateNewStdAnnotation when the note must be created.
                            var imgFile = Path.GetFileNameWithoutExtension((l as ImageLayer).ImagePath);
                            cpText.Content = imgFile;
                            cpText.Visible = false;
                            // Without a rendered image, the box is sent in black.
                            cpBounding.FillColor = Color.Black;
                        }
                        else
                        {
                            cpBounding.FillColor = Color.FromArgb(0, 255, 255, 255);
                            cpBounding.Opacity = 0;

                            var imgFile = Path.GetFileNameWithoutExtension((l as ImageLayer).ImagePath);
                            cpText.Content = imgFile;
                            cpText.Visible = false;
                            Image imgText = l.BackUpImage;

                            ClientRaster cr = new ClientRaster();
                            double scaleX = ((double)l.Bounds.Width) / imgText.Width;
                            double scaleY = ((double)l.Bounds.Height) / imgText.Height;
                            cr.Matrix = new double[6] { scaleX, 0, 0, scaleY, (l.LocationLayer.X + l.Bounds.Width / 2), (l.LocationLayer.Y + l.Bounds.Height / 2) };
                            cr.Name = "RASTER_LAYER";
                            
                            if (imgText != null)
                            {
                                var ap = new UAXMLPicture();
                                cr.Source = "data:image/png;base64," + ap.ImageToBase64(imgText, System.Drawing.Imaging.ImageFormat.Png);
                            }

                            cl.Items.Add(cr.Name, cr);
                            
                            l.BackUpImage.Dispose();
                            l.BackUpImage = null;
                        }
                        break;
                    // An overlay uses the layer's own Image rather than the cached render, and it
                    // is neither disposed nor cleared here. With no image, no RASTER_LAYER item is
                    // added, and the merge then leaves the layer's image unchanged.
                    case Interfaces.ANNENUM.OVERLAY_IMAGE_LAYER:
                        cpText.Content = " ";
                        cpText.Visible = false;

                        var imgOverlay = (l as ImageLayer).Image;
                        if (imgOverlay != null)
                        {
                            ClientRaster cr = new ClientRaster();
                            double scaleX = ((double)l.Bounds.Width) / imgOverlay.Width;
                            double scaleY = ((double)l.Bounds.Height) / imgOverlay.Height;
                            cr.Matrix = new double[6] { scaleX, 0, 0, scaleY, (l.LocationLayer.X + l.Bounds.Width / 2), (l.LocationLayer.Y + l.Bounds.Height / 2) };
                            cr.Name = "RASTER_LAYER";

                            if (imgOverlay != null)
                            {
                                var ap = new UAXMLPicture();
                                cr.Source = "data:image/png;base64," + ap.ImageToBase64(imgOverlay, System.Drawing.Imaging.ImageFormat.Png);
                            }

                            cl.Items.Add(cr.Name, cr);                           
                        }
                        break;
                    // Orientation layers, and any type not listed in this switch, get only the
                    // base box, hidden text and author items.
                    case Interfaces.ANNENUM.ORIENTATION:
                        break;
                }

                //Attension - We need to consider, that we need to take into account the size
                //of the parent note, because unfortunately OpenText doesn't recognize the boundings
                //in the class PointText
                var cpAutor = new ClientPointText();
                // The author item carries its text, its visibility and a menu-visibility flag
                // encoded as opacity 1 or 0. MergeClientAnnotations reads it back as opacity != 0.
                cpAutor.Name = "AUTOR";
                cl.Items.Add(cpAutor.Name, cpAutor);
                cpAutor.Content = (l as AutorLayer).AutorText.ToString();
                cpAutor.Visible = (l as AutorLayer).VisibleAutor;
                cpAutor.Opacity = (l as AutorLayer).VisibleAutorByMenue ? 1:0;
                cpAutor.FillColor = (l as AutorLayer).PenAuthorLayer.Color;
                cpAutor.Font = (l as AutorLayer).AutorTextFont.Name;
                cpAutor.FontSize = ((l as AutorLayer).AutorTextFont.SizeInPoints * 1.5f).ToString().Replace(",", ".");

                resultList.Add(cl);
            }

            return resultList.ToArray();
        }

        /// <summary>
        /// This is the same type set as the shared text case in both type switches. Keep them in
        /// step.
        /// </summary>
        public static bool IsTextBasedAnno(Interfaces.ANNENUM type)
        {
            if (type == Interfaces.ANNENUM.TEXT
                || type == Interfaces.ANNENUM.TEXT_IN_OPEN_RECT
                || type == Interfaces.ANNENUM.REDACTION)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Applies client layers to annoManagement.Manager.Notes. Each client layer is matched by
        /// its GUID token, or created from its TYPE token when no match exists. For existing,
        /// editable notes, geometry, visibility and type-specific content are copied back. Notes
        /// that do not appear in the kept list are removed at the end.
        /// </summary>
        public static void MergeClientAnnotations(ClientLayer[] clientSideLayers, UAAnnoManagement annoManagement)
        {
            var newLayerList = new List<Layer>();
            foreach (var cl in clientSideLayers)
            {
                // Splits the layer name into "KEY:value" tokens, the format that AddAttribute
                // builds.
                var tokens = cl.Name.Split(new char[] { ';' });

                string sClientNoteGUID = GetValueByTokenName("GUID:", tokens);

                // Layers skipped here are never added to newLayerList. Any existing note with that
                // GUID is therefore removed at the end.
                if (GetValueByTokenName("STATE:", tokens) == "DELETED")
                    continue;

                if (GetValueByTokenName("TAG:", tokens) == "WAWI_HIGHLIGHT")
                    continue;
                          
                //Server-Side Bounding
                var clientBounding = (ClientPath)cl.Items["BASE_BOX"];
                var segments = clientBounding.Segments;
                //We need to take the top that has the same height as the left bottom
                var newcoordinates = new Point(segments[0].X, segments[1].Y);                

                //In OpenText the direction of the points are silly, because we don't want to do convex-rounding algorithhm
                //again - we reduce the problem to a linear array (we make unavoidable failure in that way).
                var clientBounds = new Rectangle(newcoordinates, new Size((segments[2].X - segments[1].X), (segments[0].Y - segments[1].Y) ));

                //Check whether it is already in there....
                bool isNewLayer = false;                
                // Searches a snapshot array of the current notes for the first note with the same
                // GUID.
                var exLayer = Array.Find<Layer>(annoManagement.Manager.Notes.ToArray(), l => sClientNoteGUID == l.LayerGUID); 
                if (exLayer == null)
                {    
                    Interfaces.ANNENUM type;
                    // The TYPE value is parsed case-insensitively. If parsing fails, the enum's
                    // default value is used.
                    Enum.TryParse<Interfaces.ANNENUM>(GetValueByTokenName("TYPE:", tokens), true, out type);

                    isNewLayer = false;
                    if (type == Interfaces.ANNENUM.REMARK)
                    {
                        var clientText = (ClientPointText)cl.Items["HIDDEN_TEXT"];
                        exLayer = annoManagement.CreateNewStdAnnotation(type, clientBounds, clientText.Content);
                    }
                    else
                    {
                        exLayer = annoManagement.CreateNewStdAnnotation(type, clientBounds, "");
                    }
                    
                    newLayerList.Add(exLayer);                 
                }
                else
                {
                    // An existing note is always kept, even when locked. A locked note then skips
                    // every update below, including visibility, content and author.
                    newLayerList.Add(exLayer);
               
                    if (HasToken("EDIT:READ_ONLY", tokens))
                        continue;                    
                    
                    exLayer.LocationLayer = newcoordinates;
                    exLayer.Bounds = clientBounds;                    
                }

                // Visible is nullable; the note's visibility changes only when the client sent a
                // value.
                if (clientBounding.Visible != null)
                    exLayer.Visible = (bool)clientBounding.Visible;

                switch (exLayer.AnnoType)
                {
                    case Interfaces.ANNENUM.TEXT:
                    case Interfaces.ANNENUM.TEXT_IN_OPEN_RECT:
                    case Interfaces.ANNENUM.REDACTION:
                        var clientText = (ClientPointText)cl.Items["HIDDEN_TEXT"];

                        if (isNewLayer)
                        {
                            (exLayer as TextLayer).TextControl.Text = clientText.Content;
                        }
                        else
                        {
                            // For existing text notes, colour, font and text are taken from the
                            // client. Colours change only when the client sent them.
                            if (clientBounding.FillColor != null)
                                (exLayer as BackgroundLayer).BackgroundColor = (Color)clientBounding.FillColor;


                            if (clientText.FillColor != null)
                                (exLayer as TextLayer).BrushTextLayer.Color = (Color)clientText.FillColor;

                            // Rebuilds the font style from the space-separated weight words. Only
                            // "bold" and "italic" are recognised; anything else stays Regular.
                            var fontStyle = FontStyle.Regular;
                            if (!string.IsNullOrEmpty(clientText.FontWeight))
                            {
                                var myStyles = clientText.FontWeight.Split(' ').Where(item => !string.IsNullOrEmpty(item));
                                if (myStyles.Contains("bold"))
                                    fontStyle = fontStyle | FontStyle.Bold;

                                if (myStyles.Contains("italic"))
                                    fontStyle = fontStyle | FontStyle.Italic;
                            }

                            (exLayer as TextLayer).TextFont = new Font(clientText.Font,
                                (float.Parse(clientText.FontSize.Replace(",", "."), NumberStyles.Any, CultureInfo.InvariantCulture) / 1.5f), fontStyle, GraphicsUnit.Point);
                            (exLayer as TextLayer).TextControl.Text = clientText.Content;
                        }
                        break;
                    // Highlight notes take their text from the hidden text item, because only the
                    // text was sent for them.
                    case Interfaces.ANNENUM.HIGHLIGHT:
                        var highlightText = (ClientPointText)cl.Items["HIDDEN_TEXT"];
                        (exLayer as TextLayer).TextControl.Text = highlightText.Content;
                        break;
                    // Overlay notes replace their image with the decoded raster. A missing raster
                    // or an empty source skips the rest of this layer, including the author
                    // update.
                    case Interfaces.ANNENUM.OVERLAY_IMAGE_LAYER:
                        var layer = (ImageLayer)exLayer;    

                        if (!cl.Items.ContainsKey("RASTER_LAYER"))
                            continue;

                        ClientRaster cr = (ClientRaster)cl.Items["RASTER_LAYER"];
                        var ap = new UAXMLPicture();
                        if (string.IsNullOrEmpty(cr.Source))
                            continue;
                        
                        var image = ap.ImageFromBase64(cr.Source.Replace("data:image/png;base64,", ""));
                        layer.Image = image;                        
                        
                        //Ugly server hacks
                        Size scaledSize = new Size((int)(layer.Image.Width * cr.Matrix[0]), (int)(layer.Image.Height * cr.Matrix[3]));
                        Point centerPoint = new Point((int) cr.Matrix[4], (int) cr.Matrix[5]);
                        exLayer.LocationLayer = new Point(centerPoint.X - scaledSize.Width/2, centerPoint.Y - scaledSize.Height / 2);
                        exLayer.Bounds = new Rectangle(exLayer.LocationLayer, scaledSize);
                        break;
                    // Remark notes take a new image only when a raster with a source is present.
                    // Without a raster the author is still updated; with an empty source it is
                    // not.
                    case Interfaces.ANNENUM.REMARK:
                        var remarkLayer = (ImageLayer)exLayer;

                        if (!cl.Items.ContainsKey("RASTER_LAYER"))
                            break;

                        ClientRaster remarkRaster = (ClientRaster)cl.Items["RASTER_LAYER"];
                        var remarkPicture = new UAXMLPicture();
                        if (string.IsNullOrEmpty(remarkRaster.Source))
                            continue;

                        var remarkImage = remarkPicture.ImageFromBase64(remarkRaster.Source.Replace("data:image/png;base64,", ""));
                        remarkLayer.Image = remarkImage;
                        break;
                }

                // The author text and the menu-visibility flag come back from the AUTOR item.
                // Non-zero opacity means visible.
                if (cl.Items.ContainsKey("AUTOR"))
                {                    
                    var clientClient = (ClientPointText)cl.Items["AUTOR"];
                    (exLayer as AutorLayer).AutorText = clientClient.Content;
                    (exLayer as AutorLayer).VisibleAutorByMenue = clientClient.Opacity != 0.0f;
                }
            }

            //We need to remove all annotations that do not fit into the clientSideLayers
            var removableLayers = new List<Layer>();
            // Notes to remove are collected first and removed in one call, so Notes is not changed
            // while it is being enumerated.
            foreach (var l in annoManagement.Manager.Notes)
            {
                if (!newLayerList.Contains(l))
                    removableLayers.Add(l);
            }

         
            annoManagement.Manager.RemoveLayer(removableLayers);
        }

        /// <summary>
        /// Writes each layer as ["Layer", {children, name}] and each item as [kind, properties].
        /// The kind is PointText, Raster, Path or Item. Only properties with values are written,
        /// apart from the text fields. The string overload of ConvertToClientLayers reads this same
        /// shape.
        /// </summary>
        public static string ConvertToJSON(ClientLayer[] clientLayers)
        {
            var resultList = new List<object>();
            foreach (var l in clientLayers)
            {
                var jsonLayer = new object[2];
                resultList.Add(jsonLayer);

                jsonLayer[0] = "Layer";

                var childClass = new object[l.Items.Count];

                var jsonLayerSpec = new Dictionary<string, object>();
                jsonLayerSpec.Add("children", childClass);
                jsonLayerSpec.Add("name", l.Name);
                jsonLayer[1] = jsonLayerSpec;

                int idx = 0;
                foreach (var i in l.Items.Values)
                {
                    var childItem = new object[2];
                    childClass[idx++] = childItem;

                    if (i is ClientPointText)
                        childItem[0] = "PointText";
                    else if (i is ClientRaster)
                        childItem[0] = "Raster";
                    else if (i is ClientPath)
                        childItem[0] = "Path";
                    else
                        childItem[0] = "Item";

                    var childItemSpec = new Dictionary<string, object>();
                    childItem[1] = childItemSpec;

                    if (!string.IsNullOrEmpty(i.Name))
                        childItemSpec.Add("name", i.Name);

                    if (i.Visible != null)
                        childItemSpec.Add("visible", i.Visible);


                    // Colours are written as #RRGGBB hex; alpha is not written.
                    if (i.StrokeColor != null)
                        childItemSpec.Add("strokeColor", "#" + ((Color)i.StrokeColor).R.ToString("X2")
                                                        + ((Color)i.StrokeColor).G.ToString("X2")
                                                        + ((Color)i.StrokeColor).B.ToString("X2"));

                    if (i.Opacity != null)
                        childItemSpec.Add("opacity", i.Opacity);

                    if (i is ClientRaster)
                    {
                        var cr = (ClientRaster)i;

                        // Only a non-empty matrix is written. The reader expects six values when
                        // the key is present.
                        if (cr.Matrix != null && cr.Matrix.Length > 0)
                            childItemSpec.Add("matrix", cr.Matrix.ToArray());

                        childItemSpec.Add("source", cr.Source);

                    }

                    if (i is ClientPath)
                    {
                        var cp = (ClientPath)i;
                        if (cp.Closed != null)
                            childItemSpec.Add("closed", cp.Closed);

                        if (cp.Segments != null && cp.Segments.Length > 0)
                        {
                            var outgoingPoints = new List<object[]>();
                            // Segments become [x, y] pairs in their stored corner order.
                            foreach (var p in cp.Segments)
                                outgoingPoints.Add(new object[] { p.X, p.Y });

                            childItemSpec.Add("segments", outgoingPoints.ToArray());
                        }

                    }

                    if (i.FillColor != null)
                        childItemSpec.Add("fillColor", "#" + ((Color)i.FillColor).R.ToString("X2")
                                                        + ((Color)i.FillColor).G.ToString("X2")
                                                        + ((Color)i.FillColor).B.ToString("X2"));

                    if (i is ClientPointText)
                    {
                        // Text items always write all four text fields, even when some are null.
                        childItemSpec.Add("content", (i as ClientPointText).Content);                     
                        childItemSpec.Add("font", (i as ClientPointText).Font);
                        childItemSpec.Add("fontSize", (i as ClientPointText).FontSize);
                        childItemSpec.Add("fontWeight", (i as ClientPointText).FontWeight);                        
                    }
                }
            }

            // Wraps all layers in a root layer named ANNO_ITEMS_GROUP. The string overload of
            // ConvertToClientLayers checks for this name.
            var myNewRoot = new object[2];
            myNewRoot[0] = "Layer";

            var childClassNewRoot = new Dictionary<string, object>();
            myNewRoot[1] = childClassNewRoot;
            childClassNewRoot["name"] = "ANNO_ITEMS_GROUP";            
            childClassNewRoot["children"] = resultList.ToArray();

            // JavaScriptSerializer writes object arrays as JSON arrays and dictionaries as JSON
            // objects, which produces the nested pair format.
            System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();
            return js.Serialize(myNewRoot);
        }

        /// <summary>
        /// DeserializeObject returns object arrays for JSON arrays and string-keyed dictionaries
        /// for objects, which is why dynamic indexing is used. A root named ANNO_ITEMS_GROUP is
        /// read as a group of child layers. Any other root layer is read as a single layer, and a
        /// root that is not a "Layer" yields an empty array.
        /// </summary>
        public static ClientLayer[] ConvertToClientLayers(string sJson)
        {
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            dynamic json = serializer.DeserializeObject(sJson);

            var result = new List<ClientLayer>();
            if (json[0] == "Layer")
            {
                var rootLayer = json[1];

                if (rootLayer["name"] == "ANNO_ITEMS_GROUP")
                {
                    //Should be the children
                    var children = rootLayer["children"];

                    foreach (var child in children)
                    {
                        //Should be a Layer object
                        if (child[0] == "Layer")
                        {
                            var incomingLayer = child[1];

                            ClientLayer resultClientLayer = ConvertToClientLayer(incomingLayer);

                            // Layers without any recognised items are dropped.
                            if (resultClientLayer != null && resultClientLayer.Items.Count > 0)
                                result.Add(resultClientLayer);
                        }
                    }
                }
                else
                {
                    ClientLayer singleClientLayer = ConvertToClientLayer(rootLayer);

                    if (singleClientLayer != null && singleClientLayer.Items.Count > 0)
                        result.Add(singleClientLayer);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Builds one ClientLayer from a properties dictionary. Children whose kind is not Path,
        /// PointText or Raster are skipped, and missing properties are left unset.
        /// </summary>
        private static ClientLayer ConvertToClientLayer(dynamic layer)
        {
            var newLayer = new ClientLayer();

            if (layer.ContainsKey("name"))
                newLayer.Name = layer["name"];

            if (layer.ContainsKey("children"))
            {
                foreach(var child in layer["children"])
                {
                    string childDataType = child[0];

                    ClientItem newItem = null;
                    if (childDataType == "Path")
                        newItem = new ClientPath();
                    else if (childDataType == "PointText")
                        newItem = new ClientPointText();
                    else if (childDataType == "Raster")
                        newItem = new ClientRaster();

                    if (newItem != null)
                    {
                        var itemProperties = child[1];
                        if(itemProperties.ContainsKey("name"))
                            newItem.Name = itemProperties["name"];

                        if (itemProperties.ContainsKey("visible"))
                            newItem.Visible = itemProperties["visible"];

                        if (itemProperties.ContainsKey("opacity"))
                            newItem.Opacity = (float)itemProperties["opacity"];

                        // Incoming colours are expected as arrays of 0..1 components, not as the
                        // hex strings ConvertToJSON writes. See WebColorToColor.
                        if (itemProperties.ContainsKey("fillColor"))
                            newItem.FillColor = WebColorToColor(itemProperties["fillColor"]);

                        if (itemProperties.ContainsKey("strokeColor"))
                            newItem.StrokeColor = WebColorToColor(itemProperties["strokeColor"]);

                        if (newItem is ClientPath)
                        {
                            var pathItem = (ClientPath)newItem;

                            if (itemProperties.ContainsKey("closed"))
                                pathItem.Closed = itemProperties["closed"];

                            if (itemProperties.ContainsKey("segments"))
                            {
                                var pointList = new List<Point>();
                                foreach(var ipoint in itemProperties["segments"])
                                {
                                    // Each segment is read as an [x, y] pair and cast to int.
                                    pointList.Add(new Point((int)ipoint[0], (int)ipoint[1]));
                                }

                                pathItem.Segments = pointList.ToArray();
                            }
                        }

                        if (newItem is ClientRaster)
                        {
                            var rasterItem = (ClientRaster)newItem;

                            if (itemProperties.ContainsKey("matrix"))
                            {
                                // Reads exactly the first six matrix entries, so a shorter array
                                // fails here.
                                const int matrixCnt = 6;
                                rasterItem.Matrix = new double[matrixCnt];

                                object[] iterator = itemProperties["matrix"];
                                for (int i = 0; i < matrixCnt; i++)
                                {                                    
                                    rasterItem.Matrix[i] = Convert.ToDouble(iterator[i]);
                                }
                            }

                            if (itemProperties.ContainsKey("source"))
                                rasterItem.Source = itemProperties["source"];
                        }

                        if (newItem is ClientPointText)
                        {
                            var textItem = (ClientPointText)newItem;

                            if (itemProperties.ContainsKey("content"))
                                textItem.Content = itemProperties["content"];                                                        

                            if (itemProperties.ContainsKey("font"))
                                textItem.Font = itemProperties["font"];

                            if (itemProperties.ContainsKey("fontSize"))
                                textItem.FontSize = itemProperties["fontSize"].ToString();

                            if (itemProperties.ContainsKey("fontWeight"))
                                textItem.FontWeight = itemProperties["fontWeight"].ToString();
                        }

                        // Items without a name get a new GUID as their name, so they can still be
                        // stored under a key.
                        if (string.IsNullOrEmpty(newItem.Name))
                            newItem.Name = Guid.NewGuid().ToString();

                        newLayer.Items.Add(newItem.Name, newItem);
                    }
                }                             
            }

            return newLayer;
        }

       
        /// <summary>
        /// Three components map to RGB and four to RGB plus alpha in last position. Each component
        /// is multiplied by 255 and truncated, so [1, 0.5, 0] gives (255,127,0). Any other length
        /// returns black.
        /// </summary>
        public static Color WebColorToColor(dynamic[] color)
        { 
            if (color.Length == 3)
            {
                return Color.FromArgb((int)(color[0] * 255), (int)(color[1] * 255), (int)(color[2] * 255));
            }
            else if (color.Length == 4)
            {
                return Color.FromArgb((int)(color[3] * 255), (int)(color[0] * 255), (int)(color[1] * 255), (int)(color[2] * 255));
            }

            return Color.Black;
        }


        /// <summary>
        /// Appends "name:value" to the layer name, separated by ";". It returns false and adds
        /// nothing when the value is empty or the name already appears at the start or after a ";",
        /// so the first value written for a name wins. For example, two calls turn an empty name
        /// into "GUID:x;TYPE:TEXT".
        /// </summary>
        private static bool AddAttribute(ClientLayer clientLayer, string name, string value)
        {
            if (string.IsNullOrEmpty(value) || clientLayer.Name.Contains(";" + name + ":") || clientLayer.Name.StartsWith(name + ":"))
                return false;
            
            //Value can contain ";"
            if (!String.IsNullOrEmpty(clientLayer.Name))
                clientLayer.Name += ";";

            clientLayer.Name += name + ":" + value;

            return true;
        }
    
        /// <summary>
        /// Returns the whole "name:value" text, including the name, up to the next ";" or the end.
        /// For example, "TYPE" in "GUID:x;TYPE:TEXT" gives "TYPE:TEXT". It returns null when the
        /// name is absent, and it sets an empty layer name to ";".
        /// </summary>
        private static string GetAttribute(ClientLayer clientLayer, string name)
        {
            if(string.IsNullOrEmpty(clientLayer.Name))
                clientLayer.Name += ";";
            
            var idx = clientLayer.Name.IndexOf(name + ":");

            if (idx >= 0)
            {
                var idx2 = clientLayer.Name.IndexOf(";", idx + name.Length + 1); //+1 for the trailing ":" of name, remove the front length
                if (idx2 < 0)
                    idx2 = clientLayer.Name.Length;

                return clientLayer.Name.Substring(idx, idx2 - idx);
            }

            return null;
        }

        /// <summary>
        /// Finds the first token that starts with sToken and returns the rest of it. "TYPE:" on
        /// "TYPE:TEXT" gives "TEXT". Because the match is a prefix match, callers include the colon
        /// in sToken. It returns an empty string when no token matches.
        /// </summary>
        public static string GetValueByTokenName(string sToken, string[] allTokens)
        {
            var res = Array.Find<string>(allTokens, s => s.StartsWith(sToken));
            if (!string.IsNullOrEmpty(res))
                return res.Substring(sToken.Length);

            return "";
        }

        /// <summary>
        /// Prefix test over all tokens. For example, "EDIT:READ_ONLY" matches a token that begins
        /// with that text.
        /// </summary>
        public static bool HasToken(string sToken, string[] allTokens)
        {
            var res = Array.Exists<string>(allTokens, s => s.StartsWith(sToken));
            return res;
        }
    }
}
