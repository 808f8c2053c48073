/*
 * Runs a dialog where the user picks one entry from a list of system names and reads a description
 * of it in an embedded browser. A caller should call LoadSystems first, because both
 * SetCurrentSystem overloads do nothing while the list is empty; GetCurrentSystem then reads back
 * the choice. Each selection change, whether from the user or from SetCurrentSystem, raises the
 * list's change handler. That handler finds the matching description by substring and shows it as
 * HTML in Italian or English, depending on a language value read from the registry when the form
 * is built. The OK and Cancel buttons carry DialogResult values, so when the form is shown with
 * ShowDialog either button closes it with that result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Security_BELLARIO
{
    public partial class SystemChoice : Form
    {
        private List<String> _SystemsList;
        /// <summary>
        /// Exposes the stored list of names, but setting it does not fill the list box; only
        /// LoadSystems adds rows. The getter returns the stored list itself.
        /// </summary>
        public List<string> SystemsList
        {
            get { return _SystemsList; }
            set { _SystemsList = value; }
        }

        /// <summary>
        /// Appends each name to the list box in the given order without clearing existing rows, so
        /// calling it twice shows every name twice. Only strings are added, which the casts to
        /// String in GetCurrentSystem and the change handler depend on.
        /// </summary>
        public void LoadSystems(List<String> Systems)
        {
            // Systems must not be null, since foreach over a null list throws; an empty list adds
            // nothing and leaves the setters as no-ops.
            foreach (String Sys in Systems)
            {
                listSystems.Items.Add(Sys);
            }
        }

        /// <summary>
        /// Selects a row by position. The caller must pass -1 to clear the selection or a value
        /// from 0 to Count-1; any other value makes the ListBox throw an
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void SetCurrentSystem(int Index)
        {
            // On an empty list the call is ignored rather than reaching the ListBox, so even a
            // valid-looking 0 does nothing before LoadSystems.
            if (listSystems.Items.Count > 0)
            {
                // Changing SelectedIndex raises SelectedIndexChanged, so the description pane
                // updates as a side effect of this call.
                listSystems.SelectedIndex = Index;
            }
        }

        /// <summary>
        /// Selects the first row whose text appears anywhere inside the given string. If no row
        /// matches, the current selection stays as it is.
        /// </summary>
        public void SetCurrentSystem(String System)
        {
            if (listSystems.Items.Count > 0)
            {
                int Index = 0;
                // Index tracks the position of Sys by hand because foreach over Items gives no
                // index. It is incremented only after a failed test, so it equals the matching
                // row's position when the loop breaks.
                foreach (String Sys in listSystems.Items)
                {
                    // The test asks whether the argument contains the row text, not whether the
                    // row contains the argument. With rows "Punch" at 0 and "Punch Advanced" at 1,
                    // passing "Punch Advanced 2" selects row 0, because the shorter name matches
                    // first.
                    if (System.Contains(Sys))
                    {
                        listSystems.SelectedIndex = Index;
                        // Stopping at the first hit makes list order decide among several matching
                        // rows.
                        break;
                    }
                    Index++;
                }
            }
        }

        /// <summary>
        /// Returns the text of the selected row, or an empty string when the list is empty or
        /// nothing is selected. Callers cannot tell those two cases apart from the result.
        /// </summary>
        public String GetCurrentSystem()
        {
            String Res = String.Empty;
            // The SelectedIndex >= 0 check guards the -1 that ListBox reports when no row is
            // selected, which would otherwise index out of range.
            if (listSystems.Items.Count > 0 && listSystems.SelectedIndex >= 0)
            {
                // The cast relies on LoadSystems having added only strings.
                Res = (String)listSystems.Items[listSystems.SelectedIndex];
            }
            return Res;
        }

        enum SYSTEMTYPE
        {
            EDIT_II,
            PUNCH_ENTRY_OFFER,
            PUNCH_ENTRY_FULL_OPTION,
            PUNCH_ADVANCED,
            PUNCH_PROFESSIONAL
        }

        /// <summary>
        /// Starts as "English" and is replaced from the registry in the constructor. Only the exact
        /// value "Italian" switches the title and descriptions; any other value gets English text.
        /// </summary>
        String _Language = "English";

        /// <summary>
        /// Builds the controls, then picks the window title from the stored language.
        /// </summary>
        public SystemChoice()
        {
            // Must run first. It creates the controls that the handlers use and sets Text to the
            // designer's title, which the assignments below then overwrite.
            InitializeComponent();

            // Registry.GetValue returns the "English" default when the value name is absent, but
            // null when the key itself does not exist. A null here fails the "Italian" test, so
            // the English texts are used.
            _Language = (String)Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Bellario_UD", "Language", "English");

            // The comparison is exact and case-sensitive, so "italian" or "Italiano" fall to
            // English.
            if (_Language == "Italian")
            {
                this.Text = "Scelta Sistema";
            }
            else
            {
                this.Text = "Choice System";
            }
        }

        /// <summary>
        /// The designer sets the list to OwnerDrawFixed, so the ListBox paints nothing itself and
        /// this handler draws every row.
        /// </summary>
        private void listSystems_DrawItem(System.Object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            // The background is drawn before the index check so the control still clears its area
            // when the list is empty and Index is -1. The background also shows the highlight for
            // the selected row.
            e.DrawBackground();
            // A negative index comes with no item to draw, so reading Items here would throw.
            if (e.Index < 0)
            {
                return;
            }
            // Text is always black, whether the row is selected or not; only the background drawn
            // above marks the selection.
            Brush TextBrush = Brushes.Black;

            StringFormat SF = new StringFormat(StringFormat.GenericDefault);
            // Centers the text vertically inside the row bounds. With the designer's ItemHeight of
            // 35 and a 14.25-point font, this puts the name in the middle of each tall row instead
            // of at its top.
            SF.LineAlignment = StringAlignment.Center;

            // e.Font is the list's own font from the designer, so changing that font changes the
            // drawn rows.
            e.Graphics.DrawString(listSystems.Items[e.Index].ToString(), e.Font, TextBrush, e.Bounds, SF);

            // DrawFocusRectangle draws only when the item's state includes focus, so keyboard
            // focus stays visible on custom-drawn rows.
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Replaces the browser content with the HTML description that matches the newly selected
        /// name. Names are matched by substring tests in a fixed order, and each branch has an
        /// Italian and an English version.
        /// </summary>
        private void listSystems_SelectedChanged(System.Object sender, System.EventArgs e)
        {
            // Reads the name straight from Items at SelectedIndex, without the -1 guard that
            // GetCurrentSystem uses.
            String selSys = (String)listSystems.Items[listSystems.SelectedIndex];
            // Each test is a case-sensitive substring check, and the first one that passes wins. A
            // name that matches none of the four leaves the previous description on screen.
            if (selSys.Contains("Edit II"))
            {
                if (_Language == "Italian")
                {
                    // Assigning DocumentText loads the string as a new page in the embedded
                    // browser and discards the previous one.
                    webBrowser.DocumentText = @"<div style=""font-family:Calibri; font-size:14px; text-align:justify;margin-right:10px; width:490px;"">
    <p style=""text-align:center;"" ><b>EDIT II FULL OPTION - Opzioni abilitate</b></p>
    <ul>
        <li><b>Gestione Dischi e Files</b> nei principali formati (Tajima, Barudan, Zangs etc)</li>
        <li><b>Deposito Alfabeti</b> (vengono forniti 45 diversi Fonts)</li>

        <li><b>Selezione Semplice</b>
        <ul>

        <li>Permette di selezionare una o più entità, l’entità potrà essere modificata tramite i modificatori</li>
        <li>Taglia, Copia, Incolla delle entità selezionate</li>
        <li>Inserimento ricamo</li>
        <li>Inserimento e gestione immagini</li>
        <li>Inserimento sagoma del telaio</li>
        <li>Inserimento cornice</li>
        </ul>
        </li>
        <li><b>Selezione Estesa</b>
        <ul>

        <li>Permette di modificare gli oggetti contenuti dall’entità ricamo quali curve, punti di inizio-fine, inclinazioni</li>
        <li>Permette di modificare i nodi di una curva</li>
        </ul>
        
        
        </li>
        <li><b>Edit Punto Singolo</b> permette di selezionare e modificare un singolo punto ricamo. E' possibile inoltre inserire e cancellare punti singolarmente</li>
        <li><b>Edit Punti</b> permette di selezionare e modificare gruppi di punti ricamo. E' possibile inoltre inserire un punto alla volta e cancellare punti</li>
        <li><b>Ricalcolo Punti</b> permette di eseguire un ricalcolo punti (variazione di densità, lunghezza punto etc) su una selezione di punti</li>
        <li><b>Pulizia Punti Corti</b> viene utilizzata per eliminare da tutto il ricamo piccoli punti che possono causare la rottura del filato</li>
        <li><b>Stitch Outline</b> permette di riconoscere i punti importati di un ricamo in qualsiasi formato e ricavare le curve di descrizione, inclinazioni ed i
        parametri utili ad un'eventuale modifica</li>
        <li><b>Vista ad Albero</b> permette di ottenere una vista ad albero del documento, del ricamo, dei blocchi colore e delle funzioni speciali </li>
        <li><b>Autopunch</b> abilita la possibilità, data un’immagine, di ottenere il ricamo in maniera completamente automatica</li>
        <li><b>Photo Embroidery</b> abilita la possibilità di ottenere un ricamo da un'immagine applicando le note tecniche di rendering monocromatiche/colore</li>
              <p style=""text-align:center;"">
              <img src=""http://www.stitchsuite.example/images/Photoembroidery1.jpg"" width=""400px"" alt=""PhotoEmbroidery Example"" style=""margin:0px 0px;"" ></img></p>
              <p style=""text-align:center;"">
              <img src=""http://www.stitchsuite.example/images/Photoembroidery2.jpg"" width=""400px"" alt=""PhotoEmbroidery Example"" style=""margin:20px 0px 0px;"" ></img>              
              
              
              </p>
        <li><b>True Type Lettering</b> permette di depositare qualsiasi Fonts presente nel Sistema Operativo del computer</li>
                <div style=""text-align:center; margin:20px auto; width:350px;"">Nei tutorial che seguono l'interfaccia del programma è vecchia ma le
                funzionalità sono le stesse<br><br>
                    <b><a href=""http://www.youtube.com/v/wcXBD4duJkI&amp;hl=it&amp;fs=1&amp;"" target=""_blank"">Column True
                Type Lettering Tutorial</a></b><br><br>
        
                <b><a href=""http://www.youtube.com/v/nzSnqssg-C0&hl=it&fs=1&"" target=""_blank"">Satin True Type Lettering Tutorial</a></b></div>
        
        <li><b>Effetti 3D</b></li>
              <p style=""text-align:center;"">
              <a href=""http://www.stitchsuite.example/images/3D.jpg"" target=""_blank""><img src=""http://www.stitchsuite.example/images/3D.jpg"" width=""400px"" alt=""3D Example"" style=""margin:0px 0px;"" ></img></a></p>
              
        <li><b>Contorno Entità</b> permette di creare le curve che definiscono il contorno del ricamo in pochi secondi;
        queste curve possono quindi essere utilizzate per l'esecuzione di cuciture o cordoncini per abbellire il lavoro,
        e anche per la determinazione di curve di taglio che possono essere elaborate da macchine laser</li>
        <li><b>Auto Laser Lettering</b>, uno strumento progettato specificatamente per l'elaborazione dei ricami con macchine laser</li>
        <li><b>Cyrofen</b> permette di sfruttare le potenzialità del diffuso software di progettazione grafica che deve essere installato nel computer.
        Inoltre, grazie a questa opzione, è possibile l'importazione in MILLENNIUM III di files dxf, dwg, ai e eps</li>
        <li><b>Punto Mazzetta</b> permette di utilizzare una cucitura ripetendo n volte il punto alla lunghezza specificata, introducendo anche uno sfalsamento</li>


    </ul>
    </div>";
                }
                else
                {
                    // Any language other than "Italian", including a missing registry value, gets
                    // this English page.
                    webBrowser.DocumentText = @"<div style=""font-family:Calibri; font-size:14px; text-align:justify;margin-right:10px; width:490px;"">
    <p style=""text-align:center;"" ><b>EDIT II FULL OPTION - Enabled Options</b></p>
    <ul>
        <li><b>Disks and Files Management</b> input / output most popular formats (Tajima, Barudan, Zangs etc)</li>
        <li><b>Alphabets Deposit</b> (45 different Fonts are present)</li>

        <li><b>Simple Selection</b>
        <ul>

        <li>Allows you to select one or more entities, the entity may be modified by the modifiers</li>
        <li>Cut, Copy and Paste of selection entities</li>
        <li>Embroidery Insertion</li>
        <li>Images Insertion and Managing</li>
        <li>Frame Insertion</li>
        </ul>
        </li>
        <li><b>Extented Selection</b>
        <ul>
        <li>Allows you to edit the entity content such as shapes, begin-end develop, inclinations points</li>
        <li>Allows you to edit a curve nodes</li>
        </ul>
        </li>
        <li><b>Edit Single Point</b> allows you to select and edit a single embroidery stitch. You can also insert and delete points singularly</li>
        <li><b>Edit Punti</b> allows you to select and edit groups of embroidery stitches. You can also insert one point and delete points</li>
        <li><b>Stitches Calculation</b> allows you to make a calculation (density variation, stitch length variation etc) of a stitches selection</li>
        <li><b>Clean Short Stitches</b> is used to eliminate from the embroidery small points that can cause the breaking of the thread</li>
        <li><b>Stitch Outline</b> allows you to recognize the objects of an embroidery in any format and obtain the description of curves, inclinations
        and useful parameters for possible modification</li>
        <li><b>Tree View</b> - the Document, Embroidery, Color Blocks and Special Functions can be displayed in the view</li>
        <li><b>Autopunch</b> enable the possibility, given an image, to obtain the embroidery in a totally automatic way</li>
        <li><b>Photo Embroidery</b> enable the possibility of obtain an embroidery from an image by applying the known techniques of monochrome / color rendering</li>
              <p style=""text-align:center;"">
              <img src=""http://www.stitchsuite.example/images/Photoembroidery1.jpg"" width=""400px"" alt=""PhotoEmbroidery Example"" style=""margin:0px 0px;"" ></img></p>
              <p style=""text-align:center;"">
              <img src=""http://www.stitchsuite.example/images/Photoembroidery2.jpg"" width=""400px"" alt=""PhotoEmbroidery Example"" style=""margin:20px 0px 0px;"" ></img>              
              
              
              </p>
        <li><b>True Type Lettering</b> allows you to deposit any fonts present in the operating system of the computer</li>
                <div style=""text-align:center; margin:20px auto; width:350px;"">In the following tutorial the program interface is old but the features are the same<br><br>
                    <b><a href=""http://www.youtube.com/v/wcXBD4duJkI&amp;hl=it&amp;fs=1&amp;"" target=""_blank"">Column True
                Type Lettering Tutorial</a></b><br><br>
        
                <b><a href=""http://www.youtube.com/v/nzSnqssg-C0&hl=it&fs=1&"" target=""_blank"">Satin True Type Lettering Tutorial</a></b></div>
        
        <li><b>3D Effects</b></li>
              <p style=""text-align:center;"">
              <a href=""http://www.stitchsuite.example/images/3D.jpg"" target=""_blank""><img src=""http://www.stitchsuite.example/images/3D.jpg"" width=""400px"" alt=""3D Example"" style=""margin:0px 0px;"" ></img></a></p>
              
        <li><b>Entities Contour</b> allows you to create the curves that define the outline of the embroidery;
        these curves can then be used for the execution of sewings or column to decorate the work, and also for the determination of cut shapes that can be processed by laser machines</li>
        <li><b>Auto Laser Lettering</b>, a tool specifically designed for processing of embroidery with laser machines</li>
        <li><b>Cyrofen</b> allows you to exploit the potential of the common graphic design software that must be installed on your computer.
            Moreover, through this option, you can import dxf, dwg, ai and eps files into MILLENNIUM III</li>
        <li><b>W.Stitch</b> allows you to use a seam repeating a point to the specified length, and introducing an offset</li>


    </ul>
    </div>  ";
                }
            }
            else if (selSys.Contains("Entry Offer"))
            {
                // "Entry Offer" must be tested before the plain "Entry" branch below, because
                // every name containing "Entry Offer" also contains "Entry". In the other order,
                // an offer name would show the full-option page.
                if (_Language == "Italian")
                {
                    webBrowser.DocumentText = @"<div style=""font-family:Calibri; font-size:14px; text-align:justify;margin-right:10px; width:490px; "">
    <p style=""text-align:center;"" ><b>PUNCH ENTRY OFFER - Opzioni abilitate</b></p>
    <ul>
        <li><b>Gestione Dischi e Files</b> in input per tutti formati (Tajima, Barudan, Zangs etc), in output solo Tajima</li>
        <li><b>Deposito Alfabeti</b> (vengono forniti 45 diversi Fonts)</li>
        <li><b>Selezione Semplice</b>
        <ul>

        <li>Permette di selezionare una o più entità, l’entità potrà essere modificata tramite i modificatori</li>
        <li>Taglia, Copia, Incolla delle entità selezionate</li>
        <li>Inserimento ricamo</li>
        <li>Inserimento e gestione immagini</li>
        <li>Inserimento sagoma del telaio</li>
        <li>Inserimento cornice</li>
        </ul>
    </li>
    <li><b>Edit Punto Singolo</b> permette di selezionare e modificare un singolo punto ricamo. E' possibile inoltre inserire e cancellare punti singolarmente</li>
    <li><b>Pulizia Punti Corti</b> viene utilizzata per eliminare da tutto il ricamo piccoli punti che possono causare la rottura del filato</li>
    <li><b>Punciatura Base</b> abilita le caratteristiche base della punciatura
        <ul>

        <li>Disegno di curve</li>
        <li>Importazione file *.LMU (file lavoro Prowin)</li>
        <li>Nei calcoli gestisce solo una curva (non si possono fare buchi o effetti interni)</li>
        <li>La gestione delle proprietà dell’entità selezionata non permette di modificare i parametri di punciatura ma solo la posizione, dimensione ed inclinazione</li>
        </ul>
    
    </li>
    <li><b>Vista ad Albero</b> permette di ottenere una vista ad albero del documento, del ricamo, dei blocchi colore e delle funzioni speciali </li>
    </ul>
    </div>";
                }
                else
                {
                    webBrowser.DocumentText = @"<div style=""font-family:Calibri; font-size:14px; text-align:justify;margin-right:10px; width:490px; "">
    <p style=""text-align:center;"" ><b>PUNCH ENTRY OFFER - Enabled Option</b></p>
    <ul>
        <li><b>Disks and Files management</b> all formats input (Tajima, Barudan, Zangs etc), only Tajima output</li>
        <li><b>Alphabets Deposit</b> (45 different Fonts are present)</li>
        <li><b>Simple Selection</b>
        <ul>

        <li>Allows you to select one or more entities, the entity may be modified by the modifiers</li>
        <li>Cut, Copy and Paste of selection entities</li>
        <li>Embroidery Insertion</li>
        <li>Images Insertion and Managing</li>
        <li>Frame Insertion</li>
        </ul>
    </li>
    <li><b>Edit Single Point</b> allows you to select and edit a single embroidery stitch. You can also insert and delete points singularly</li>
    <li><b>Clean Short Stitches</b> is used to eliminate from the embroidery small points that can cause the breaking of the thread</li>
    <li><b>Basic Punching</b> enables the basic features of punching
        <ul>

        <li>Shapes Drawing</li>
        <li>Import *.LMU files (Prowin work files)</li>
        <li>In the calculations only one shape is managed (you cannot make holes or internal effects)</li>
        <li>The properties management doesn't allow you to change the punching parameters but only the position, size and inclination</li>
        </ul>
    
    </li>
    <li><b>Tree View</b> - the Document, Embroidery, Color Blocks and Special Functions can be displayed in the view</li>
    </ul>
    </div>";
                }

            }
            else if (selSys.Contains("Entry"))
            {
                // Reached only by names that contain "Entry" but not "Entry Offer", since the
                // branch above catches those first.
                if (_Language == "Italian")
                {
                    webBrowser.DocumentText = @"<div style=""font-family:Calibri; font-size:14px; text-align:justify;margin-right:10px; width:490px;"">

    <p style=""text-align:center;"" ><b>PUNCH ENTRY FULL OPTION - Opzioni abilitate</b><br>
    Le opzioni presenti in EDIT II FULL OPTION più le seguenti</p>
    <ul>
        <li><b>Punciatura Base</b> abilita le caratteristiche base della punciatura
        <ul>

        <li>Disegno di curve</li>
        <li>Importazione file *.LMU (file lavoro Prowin)</li>
        <li>Nei calcoli gestisce solo una curva (non si possono fare buchi o effetti interni)</li>
        <li>Le gestione delle proprietà dell’entità selezionata non permette di modificare i parametri di punciatura ma solo la posizione, dimensione ed inclinazione</li>
        </ul>
    
    </li>
        <li><b>Outline</b> abilita la possibilità di ottenere il contorno di una porzione di un’immagine avente lo stesso colore o i colori selezionati tramite rettangolo</li>
        <li><b>Gestione Motivi</b> permette il deposito di motivi lungo una curva oppure in area</li>
        <li><b>Ottimizzazione Sequenza</b> permette di creare un ricamo senza preoccuparsi di impostare correttamente i punti di entrata / uscita ed
        i collegamenti tra le entità verranno creati automaticamente utilizzando le aree non ancora ricamate</li>
        
    </ul>



    </div>";
                }
                else
                {
                    webBrowser.DocumentText = @"<div style=""font-family:Calibri; font-size:14px; text-align:justify;margin-right:10px; width:490px;"">

    <p style=""text-align:center;"" ><b>PUNCH ENTRY FULL OPTION - Enabled Options</b><br>
    The options in EDIT II FULL OPTION plus the followings</p>
    <ul>
        <li><b>Basic Punching</b> enables the basic features of punching
        <ul>

        <li>Shapes Drawing</li>
        <li>Import *.LMU files (Prowin work files)</li>
        <li>In the calculations only one shape is managed (you cannot make holes or internal effects)</li>
        <li>The properties management doesn't allow you to change the punching parameters but only the position, size and inclination</li>
        </ul>
    
    </li>
        <li><b>Outline</b> enable the possibility of obtaining the contour of a portion of an image having the same color or the colors selected by rectangle</li>
        <li><b>Motifs</b> allows the deposit motifs along a curve or in area</li>
        <li><b>Sequence Optimization</b> allows you to create an embroidery without worrying about correctly set in / out
        points and the connections between the entities are automatically created using the not yet embroidered areas</li>
        
    </ul>



    </div> ";
                }
            }
            else if (selSys.Contains("Advanced"))
            {
                // This page and the full-option entry page describe their options as additions to
                // an earlier tier, so editing what one tier includes may require editing the pages
                // above it to keep them consistent.
                if (_Language == "Italian")
                {
                    webBrowser.DocumentText = @"<div style=""font-family:Calibri; font-size:14px; text-align:justify;margin-right:20px; width:490px;"">

    <p style=""text-align:center;"" ><b>PUNCH ADVANCED FULL OPTION - Opzioni abilitate</b><br>
    Le opzioni presenti in PUNCH ENTRY FULL OPTION più le seguenti</p>
    <ul>
        <li><b>Punciatura Professional / Advanced</b> abilitano le seguenti caratteristiche della punciatura
        <ul>

        <li>Nei calcoli della figure chiuse gestisce più di una curva</li>
        <li>La gestione proprietà dell’entità selezionata permette di modificare i parametri di punciatura</li>
        <li>Nel raso gestisce più di una ripetizione</li>
        <li>Importazione ed esportazione di file HPGL</li>
        <li>Gestione delle curve e delle aree interne</li>
        </ul>
    
    </li>
        
    </ul>



    </div>";
                }
                else
                {
                    webBrowser.DocumentText = @"<div style=""font-family:Calibri; font-size:14px; text-align:justify;margin-right:10px; width:490px;"">

    <p style=""text-align:center;"" ><b>PUNCH ADVANCED FULL OPTION - Enabled Option</b><br>
    The Options in PUNCH ENTRY FULL OPTION plus the followings</p>
    <ul>
        <li><b>Professional / Advanced Punching</b> enable the following features of punching
        <ul>

        <li>In the calculations of the closed figures you can manage more than one shape</li>
        <li>The selected entity property management allows you to change the punching parameters</li>
        <li>In Satin you can manage more than one repetition</li>
        <li>File HPGL Import / Export</li>
        <li>Management of shapes and internal areas</li>
        </ul>
    
    </li>
        
    </ul>



    </div>";
                }
            }
            // Runs after every selection change, even when no branch matched. It moves keyboard
            // focus from the list to the browser, so later key presses go to the description pane
            // rather than to the list.
            webBrowser.Focus();
        }
    }
}
