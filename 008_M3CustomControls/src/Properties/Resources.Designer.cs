namespace M3CustomControls.Properties {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Retourne l'instance de ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("M3CustomControls.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressource à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Circle {
            get {
                object obj = ResourceManager.GetObject("Circle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CloseButton {
            get {
                object obj = ResourceManager.GetObject("CloseButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ComboButton {
            get {
                object obj = ResourceManager.GetObject("ComboButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Cross {
            get {
                object obj = ResourceManager.GetObject("Cross", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Diamond {
            get {
                object obj = ResourceManager.GetObject("Diamond", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap drive {
            get {
                object obj = ResourceManager.GetObject("drive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap EmptyImage {
            get {
                object obj = ResourceManager.GetObject("EmptyImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problem : Unable to find path to files.
        ///Path = %1.
        /// </summary>
        internal static string ENG_00100 {
            get {
                return ResourceManager.GetString("ENG_00100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problem : Unable to find files.
        ///Path = %1.
        /// </summary>
        internal static string ENG_00101 {
            get {
                return ResourceManager.GetString("ENG_00101", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problem : Unable to set new path.
        ///Path = %1.
        /// </summary>
        internal static string ENG_00102 {
            get {
                return ResourceManager.GetString("ENG_00102", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problem : Found no matching directories ({0}) in Tiles.
        /// </summary>
        internal static string ENG_00120 {
            get {
                return ResourceManager.GetString("ENG_00120", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Helpers API Error ({0}) : .
        /// </summary>
        internal static string ENG_00121 {
            get {
                return ResourceManager.GetString("ENG_00121", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problem : Found no matching directories ({0}) in Files.
        /// </summary>
        internal static string ENG_00140 {
            get {
                return ResourceManager.GetString("ENG_00140", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problem : Found no matching files ({0}).
        /// </summary>
        internal static string ENG_00141 {
            get {
                return ResourceManager.GetString("ENG_00141", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problem : Found no directories (Files).
        /// </summary>
        internal static string ENG_00142 {
            get {
                return ResourceManager.GetString("ENG_00142", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IndexOutOfRangeException (treeView2.SelectedNode).
        /// </summary>
        internal static string ENG_00160 {
            get {
                return ResourceManager.GetString("ENG_00160", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problem : Found no matching directories ({0}) in TexturePart files.
        /// </summary>
        internal static string ENG_00180 {
            get {
                return ResourceManager.GetString("ENG_00180", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problem : Found no matching files ({0}) in TexturePart files.
        /// </summary>
        internal static string ENG_00181 {
            get {
                return ResourceManager.GetString("ENG_00181", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problem : Found no texture matching ({0}).
        /// </summary>
        internal static string ENG_00182 {
            get {
                return ResourceManager.GetString("ENG_00182", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problem : Found no directories (SquareTexture).
        /// </summary>
        internal static string ENG_00183 {
            get {
                return ResourceManager.GetString("ENG_00183", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problem : Found no matching variation for ({0}).
        /// </summary>
        internal static string ENG_00220 {
            get {
                return ResourceManager.GetString("ENG_00220", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problem : Found no Plan selected.
        /// </summary>
        internal static string ENG_00280 {
            get {
                return ResourceManager.GetString("ENG_00280", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problem : Found no SelectedPath.
        /// </summary>
        internal static string ENG_00281 {
            get {
                return ResourceManager.GetString("ENG_00281", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IndexOutOfRangeException (treeView1.SelectedNode).
        /// </summary>
        internal static string ENG_00300 {
            get {
                return ResourceManager.GetString("ENG_00300", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exception InvalidCastException (treeNode.Tag &apos;%1 .%3).
        /// </summary>
        internal static string ENG_00301 {
            get {
                return ResourceManager.GetString("ENG_00301", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à exception InvalidOperationException (treeNode.Tag &apos;%1 .%3).
        /// </summary>
        internal static string ENG_00302 {
            get {
                return ResourceManager.GetString("ENG_00302", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Affiche un message d&apos;erreur : Object to save not found .
        /// </summary>
        internal static string ENG_00320 {
            get {
                return ResourceManager.GetString("ENG_00320", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Affiche un message d&apos;erreur : Path problem (k!=2).
        /// </summary>
        internal static string ENG_00321 {
            get {
                return ResourceManager.GetString("ENG_00321", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Affiche un message d&apos;erreur : There is no texture to save.
        /// </summary>
        internal static string ENG_00322 {
            get {
                return ResourceManager.GetString("ENG_00322", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unable to save Texture (full path {0}).
        /// </summary>
        internal static string ENG_00323 {
            get {
                return ResourceManager.GetString("ENG_00323", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Found no map to save.
        /// </summary>
        internal static string ENG_00340 {
            get {
                return ResourceManager.GetString("ENG_00340", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Map Name cannnot be empty.
        /// </summary>
        internal static string ENG_00341 {
            get {
                return ResourceManager.GetString("ENG_00341", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unable to save map (full path {0}).
        /// </summary>
        internal static string ENG_00342 {
            get {
                return ResourceManager.GetString("ENG_00342", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Flower {
            get {
                object obj = ResourceManager.GetObject("Flower", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap folder {
            get {
                object obj = ResourceManager.GetObject("folder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problème : la liste des répertoires de CCD est vide.
        /// </summary>
        internal static string FRE_00100 {
            get {
                return ResourceManager.GetString("FRE_00100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problème : la liste des fichiers de CCD est vide.
        /// </summary>
        internal static string FRE_00101 {
            get {
                return ResourceManager.GetString("FRE_00101", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problème : Impossible de modifier le chemin des fichiers CCD.
        /// </summary>
        internal static string FRE_00102 {
            get {
                return ResourceManager.GetString("FRE_00102", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problème : Aucun Dossier correspondant ({0}) trouvé à Tiles.
        /// </summary>
        internal static string FRE_00120 {
            get {
                return ResourceManager.GetString("FRE_00120", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur Helpers API ({0}) : .
        /// </summary>
        internal static string FRE_00121 {
            get {
                return ResourceManager.GetString("FRE_00121", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problème : Aucun Dossier correspondant ({0}) trouvé à Files.
        /// </summary>
        internal static string FRE_00140 {
            get {
                return ResourceManager.GetString("FRE_00140", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problème : Aucun Fichier correspondant ({0}) trouvé.
        /// </summary>
        internal static string FRE_00141 {
            get {
                return ResourceManager.GetString("FRE_00141", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problème : Aucun Dossier trouvé (Files).
        /// </summary>
        internal static string FRE_00142 {
            get {
                return ResourceManager.GetString("FRE_00142", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exception IndexOutOfRangeException (treeView2.SelectedNode).
        /// </summary>
        internal static string FRE_00160 {
            get {
                return ResourceManager.GetString("FRE_00160", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problème : Aucun Dossier correspondant ({0}) trouvé dans les fichiers des TexturePart.
        /// </summary>
        internal static string FRE_00180 {
            get {
                return ResourceManager.GetString("FRE_00180", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problème : Aucun Fichier correspondant ({0}) trouvé dans les fichiers des TexturePart.
        /// </summary>
        internal static string FRE_00181 {
            get {
                return ResourceManager.GetString("FRE_00181", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problème : Aucun Dossier correspondant ({0}) trouvé lors du remplissage du noeud.
        /// </summary>
        internal static string FRE_00182 {
            get {
                return ResourceManager.GetString("FRE_00182", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problème : Aucun Dossier correspondant ({0}) trouvé dans les textures.
        /// </summary>
        internal static string FRE_00183 {
            get {
                return ResourceManager.GetString("FRE_00183", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problème : Aucune valeur de variation correspondant à {0} trouvée.
        /// </summary>
        internal static string FRE_00220 {
            get {
                return ResourceManager.GetString("FRE_00220", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problème : Aucun plan sélectionné.
        /// </summary>
        internal static string FRE_00280 {
            get {
                return ResourceManager.GetString("FRE_00280", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problème : Aucun SelectedPath trouvé.
        /// </summary>
        internal static string FRE_00281 {
            get {
                return ResourceManager.GetString("FRE_00281", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exception IndexOutOfRangeException (treeView1.SelectedNode).
        /// </summary>
        internal static string FRE_00300 {
            get {
                return ResourceManager.GetString("FRE_00300", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exception InvalidCastException (treeNode.Tag &apos;%1 .%3).
        /// </summary>
        internal static string FRE_00301 {
            get {
                return ResourceManager.GetString("FRE_00301", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à exception InvalidOperationException (treeNode.Tag &apos;%1 .%3).
        /// </summary>
        internal static string FRE_00302 {
            get {
                return ResourceManager.GetString("FRE_00302", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Affiche un message d&apos;erreur : Aucun Objet à sauvegarder trouvé .
        /// </summary>
        internal static string FRE_00320 {
            get {
                return ResourceManager.GetString("FRE_00320", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Affiche un message d&apos;erreur : Problème de chemin (k!=2).
        /// </summary>
        internal static string FRE_00321 {
            get {
                return ResourceManager.GetString("FRE_00321", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Affiche un message d&apos;erreur : Il n&apos;y a aucune texture à sauvegarder.
        /// </summary>
        internal static string FRE_00322 {
            get {
                return ResourceManager.GetString("FRE_00322", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Affiche un message d&apos;erreur : Erreur durant la sauvegarde de la texture ({0}).
        /// </summary>
        internal static string FRE_00323 {
            get {
                return ResourceManager.GetString("FRE_00323", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Affiche un message d&apos;erreur : Aucune carte à sauvegarder trouvée.
        /// </summary>
        internal static string FRE_00340 {
            get {
                return ResourceManager.GetString("FRE_00340", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Affiche un message d&apos;erreur : Le champ d&apos;info de carte Name ne peut être vide.
        /// </summary>
        internal static string FRE_00341 {
            get {
                return ResourceManager.GetString("FRE_00341", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Affiche un message d&apos;erreur : Erreur durant l&apos;enregistrement de la carte ({0}).
        /// </summary>
        internal static string FRE_00342 {
            get {
                return ResourceManager.GetString("FRE_00342", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore: la lista delle cartelle CCD è vuota.
        /// </summary>
        internal static string ITA_00100 {
            get {
                return ResourceManager.GetString("ITA_00100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore : la lista dei file CCD è vuota.
        /// </summary>
        internal static string ITA_00101 {
            get {
                return ResourceManager.GetString("ITA_00101", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore : Impossibile cambiare il percorso ai file CCD.
        /// </summary>
        internal static string ITA_00102 {
            get {
                return ResourceManager.GetString("ITA_00102", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore : Nessuna cartella ({0}) corrispondente trovata in Tiles.
        /// </summary>
        internal static string ITA_00120 {
            get {
                return ResourceManager.GetString("ITA_00120", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore Helpers API ({0}) : .
        /// </summary>
        internal static string ITA_00121 {
            get {
                return ResourceManager.GetString("ITA_00121", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore : Nessuna cartella ({0}) corrispondente trovata in Files.
        /// </summary>
        internal static string ITA_00140 {
            get {
                return ResourceManager.GetString("ITA_00140", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore : Nessun file ({0}) corrispondente trovato.
        /// </summary>
        internal static string ITA_00141 {
            get {
                return ResourceManager.GetString("ITA_00141", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore : Nessuna cartella (Files).
        /// </summary>
        internal static string ITA_00142 {
            get {
                return ResourceManager.GetString("ITA_00142", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IndexOutOfRangeException (TreeView2.SelectedNode).
        /// </summary>
        internal static string ITA_00160 {
            get {
                return ResourceManager.GetString("ITA_00160", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore : Nessuna cartella ({0}) corrispondente trovata nei file TexturePart.
        /// </summary>
        internal static string ITA_00180 {
            get {
                return ResourceManager.GetString("ITA_00180", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore : Nessun file ({0}) corrispondente trovato nei file TexturePart.
        /// </summary>
        internal static string ITA_00181 {
            get {
                return ResourceManager.GetString("ITA_00181", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore: Nessuna cartella ({0}) corrispondente trovata durante il popolamento del nodo.
        /// </summary>
        internal static string ITA_00182 {
            get {
                return ResourceManager.GetString("ITA_00182", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore: Nessuna cartella ({0}) corrispondente trovata in texture.
        /// </summary>
        internal static string ITA_00183 {
            get {
                return ResourceManager.GetString("ITA_00183", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore: Nessun valore di variazione corrispondente a ({0}) trovato.
        /// </summary>
        internal static string ITA_00220 {
            get {
                return ResourceManager.GetString("ITA_00220", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore: Nessun piano selezionato.
        /// </summary>
        internal static string ITA_00280 {
            get {
                return ResourceManager.GetString("ITA_00280", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore: percorso non trovato.
        /// </summary>
        internal static string ITA_00281 {
            get {
                return ResourceManager.GetString("ITA_00281", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IndexOutOfRangeException (TreeView1.SelectedNode).
        /// </summary>
        internal static string ITA_00300 {
            get {
                return ResourceManager.GetString("ITA_00300", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Eccezione di conversione InvalidCastException (treeNode.Tag &apos;%1 .%3).
        /// </summary>
        internal static string ITA_00301 {
            get {
                return ResourceManager.GetString("ITA_00301", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Eccezione InvalidOperationException (treeNode.Tag &apos;%1 .%3).
        /// </summary>
        internal static string ITA_00302 {
            get {
                return ResourceManager.GetString("ITA_00302", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore : Nessun oggetto da salvare.
        /// </summary>
        internal static string ITA_00320 {
            get {
                return ResourceManager.GetString("ITA_00320", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore: Problema sul percorso (k!=2).
        /// </summary>
        internal static string ITA_00321 {
            get {
                return ResourceManager.GetString("ITA_00321", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore: nessuna texture da salvare.
        /// </summary>
        internal static string ITA_00322 {
            get {
                return ResourceManager.GetString("ITA_00322", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore: an error occured nell&apos;archiviazione della texture ({0}).
        /// </summary>
        internal static string ITA_00323 {
            get {
                return ResourceManager.GetString("ITA_00323", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore: Nessuna mappa da salvare.
        /// </summary>
        internal static string ITA_00340 {
            get {
                return ResourceManager.GetString("ITA_00340", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore: Il campo nome della mappa non può essere vuoto.
        /// </summary>
        internal static string ITA_00341 {
            get {
                return ResourceManager.GetString("ITA_00341", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errore: errore durante il salvataggio della mappa ({0}).
        /// </summary>
        internal static string ITA_00342 {
            get {
                return ResourceManager.GetString("ITA_00342", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap NextButton {
            get {
                object obj = ResourceManager.GetObject("NextButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problema: a lista dos diretórios de CCD está vazia.
        /// </summary>
        internal static string POR_00100 {
            get {
                return ResourceManager.GetString("POR_00100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problema: a lista de arquivos CCD está vazia.
        /// </summary>
        internal static string POR_00101 {
            get {
                return ResourceManager.GetString("POR_00101", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problema: Falha ao definir novo caminho dos arquivos CCD.
        /// </summary>
        internal static string POR_00102 {
            get {
                return ResourceManager.GetString("POR_00102", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problema: nenhum diretório correspondente ({0}) encontrado em Tiles.
        /// </summary>
        internal static string POR_00120 {
            get {
                return ResourceManager.GetString("POR_00120", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Helpers API Error ({0}) : .
        /// </summary>
        internal static string POR_00121 {
            get {
                return ResourceManager.GetString("POR_00121", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problema: nenhum diretório correspondente ({0}) encontrado em Files.
        /// </summary>
        internal static string POR_00140 {
            get {
                return ResourceManager.GetString("POR_00140", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problema: nenhum arquivo correspondente ({0}) encontrado.
        /// </summary>
        internal static string POR_00141 {
            get {
                return ResourceManager.GetString("POR_00141", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problema: nenhum diretório encontrado (Files).
        /// </summary>
        internal static string POR_00142 {
            get {
                return ResourceManager.GetString("POR_00142", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IndexOutOfRangeException  (treeView2.SelectedNode).
        /// </summary>
        internal static string POR_00160 {
            get {
                return ResourceManager.GetString("POR_00160", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problema: nenhum diretório correspondente ({0}) encontrado em arquivos de texturas.
        /// </summary>
        internal static string POR_00180 {
            get {
                return ResourceManager.GetString("POR_00180", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problema: nenhum arquivo correspondente ({0}) encontrado em arquivos de texturas.
        /// </summary>
        internal static string POR_00181 {
            get {
                return ResourceManager.GetString("POR_00181", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problema: nenhum diretório correspondente ({0}) encontrado no preenchimento do nó.
        /// </summary>
        internal static string POR_00182 {
            get {
                return ResourceManager.GetString("POR_00182", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problema: nenhum diretório correspondente ({0}) encontrado em texturas.
        /// </summary>
        internal static string POR_00183 {
            get {
                return ResourceManager.GetString("POR_00183", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problema: Nenhum valor de variação correspondente ({0}) encontrado.
        /// </summary>
        internal static string POR_00220 {
            get {
                return ResourceManager.GetString("POR_00220", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problema: Nenhum mapa selecionado.
        /// </summary>
        internal static string POR_00280 {
            get {
                return ResourceManager.GetString("POR_00280", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problema: SelectedPath não encontrado.
        /// </summary>
        internal static string POR_00281 {
            get {
                return ResourceManager.GetString("POR_00281", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IndexOutOfRangeException  (treeView1.SelectedNode).
        /// </summary>
        internal static string POR_00300 {
            get {
                return ResourceManager.GetString("POR_00300", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à InvalidCastException  (treeNode.Tag &apos;%1 .%3).
        /// </summary>
        internal static string POR_00301 {
            get {
                return ResourceManager.GetString("POR_00301", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à InvalidOperationException (treeNode.Tag &apos;% 1 .%3).
        /// </summary>
        internal static string POR_00302 {
            get {
                return ResourceManager.GetString("POR_00302", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erro: objeto para a gravação não encontrado.
        /// </summary>
        internal static string POR_00320 {
            get {
                return ResourceManager.GetString("POR_00320", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erro: problema no caminho (k!=2).
        /// </summary>
        internal static string POR_00321 {
            get {
                return ResourceManager.GetString("POR_00321", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erro: Não há texturas para gravar.
        /// </summary>
        internal static string POR_00322 {
            get {
                return ResourceManager.GetString("POR_00322", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erro: Falha ao salvar a textura ({0}).
        /// </summary>
        internal static string POR_00323 {
            get {
                return ResourceManager.GetString("POR_00323", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erro: Nenhum mapa não encontrado para gravar.
        /// </summary>
        internal static string POR_00340 {
            get {
                return ResourceManager.GetString("POR_00340", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erro: O campo Name do mapa não pode ficar em branco.
        /// </summary>
        internal static string POR_00341 {
            get {
                return ResourceManager.GetString("POR_00341", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erro: Ao salvar o mapa ({0}).
        /// </summary>
        internal static string POR_00342 {
            get {
                return ResourceManager.GetString("POR_00342", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PrevButton {
            get {
                object obj = ResourceManager.GetObject("PrevButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problema: directorios CCD están vacíos .
        /// </summary>
        internal static string SPA_00100 {
            get {
                return ResourceManager.GetString("SPA_00100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problema: archivos CCD están vacíos.
        /// </summary>
        internal static string SPA_00101 {
            get {
                return ResourceManager.GetString("SPA_00101", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: no se puede modificar la ruta de acceso a archivos CCD.
        /// </summary>
        internal static string SPA_00102 {
            get {
                return ResourceManager.GetString("SPA_00102", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: Ningún directorio principal coincidente ({0}) encontrado en Tiles.
        /// </summary>
        internal static string SPA_00120 {
            get {
                return ResourceManager.GetString("SPA_00120", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Helpers API Error ({0}) : .
        /// </summary>
        internal static string SPA_00121 {
            get {
                return ResourceManager.GetString("SPA_00121", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: Ningún directorio principal coincidente ({0}) encontrado en Files.
        /// </summary>
        internal static string SPA_00140 {
            get {
                return ResourceManager.GetString("SPA_00140", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: Ningún archivo de coincidente ({0}).
        /// </summary>
        internal static string SPA_00141 {
            get {
                return ResourceManager.GetString("SPA_00141", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: no hay directorios (Files).
        /// </summary>
        internal static string SPA_00142 {
            get {
                return ResourceManager.GetString("SPA_00142", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: IndexOutOfRangeException  (treeView2.SelectedNode).
        /// </summary>
        internal static string SPA_00160 {
            get {
                return ResourceManager.GetString("SPA_00160", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: Ningún directorio principal coincidente ({0}) encontrado archivos de TexturePart.
        /// </summary>
        internal static string SPA_00180 {
            get {
                return ResourceManager.GetString("SPA_00180", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: Ningún archivo coincidente ({0}) encontrado en archivos de TexturePart.
        /// </summary>
        internal static string SPA_00181 {
            get {
                return ResourceManager.GetString("SPA_00181", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: Ningún directorio principal coincidente ({0}) encontrado al emigrar nodo.
        /// </summary>
        internal static string SPA_00182 {
            get {
                return ResourceManager.GetString("SPA_00182", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: Ningún directorio principal coincidente ({0}) encontrado en texturas.
        /// </summary>
        internal static string SPA_00183 {
            get {
                return ResourceManager.GetString("SPA_00183", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: Ningún valor de la variación coincidente ({0}) encontrado.
        /// </summary>
        internal static string SPA_00220 {
            get {
                return ResourceManager.GetString("SPA_00220", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: Ningún plan seleccionado.
        /// </summary>
        internal static string SPA_00280 {
            get {
                return ResourceManager.GetString("SPA_00280", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: SelectedPath no encontrado.
        /// </summary>
        internal static string SPA_00281 {
            get {
                return ResourceManager.GetString("SPA_00281", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: IndexOutOfRangeException (treeView1.SelectedNode).
        /// </summary>
        internal static string SPA_00300 {
            get {
                return ResourceManager.GetString("SPA_00300", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Excepción InvalidCastException (treeNode.Tag &apos;%1 .%3).
        /// </summary>
        internal static string SPA_00301 {
            get {
                return ResourceManager.GetString("SPA_00301", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Excepción InvalidOperationException (treeNode.Tag &apos;%1 .%3).
        /// </summary>
        internal static string SPA_00302 {
            get {
                return ResourceManager.GetString("SPA_00302", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: Ningún objeto para guardar.
        /// </summary>
        internal static string SPA_00320 {
            get {
                return ResourceManager.GetString("SPA_00320", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: Problema de ruta (k!=2).
        /// </summary>
        internal static string SPA_00321 {
            get {
                return ResourceManager.GetString("SPA_00321", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: No hay ninguna textura para guardar.
        /// </summary>
        internal static string SPA_00322 {
            get {
                return ResourceManager.GetString("SPA_00322", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: no se puede guarda la textura ({0}).
        /// </summary>
        internal static string SPA_00323 {
            get {
                return ResourceManager.GetString("SPA_00323", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: Ningún mapa para guardar.
        /// </summary>
        internal static string SPA_00340 {
            get {
                return ResourceManager.GetString("SPA_00340", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: No se puede dejar Name en blanco.
        /// </summary>
        internal static string SPA_00341 {
            get {
                return ResourceManager.GetString("SPA_00341", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: No se puede reservar el mapa ({0}).
        /// </summary>
        internal static string SPA_00342 {
            get {
                return ResourceManager.GetString("SPA_00342", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Square {
            get {
                object obj = ResourceManager.GetObject("Square", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap UnselectAll {
            get {
                object obj = ResourceManager.GetObject("UnselectAll", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
