/*
 * Character lookup panel: a name typed into the search box is normalized and sent to the
 * character-save API. The panel then shows either a search view or a character view, depending on
 * the result. A found save is bound as DataContext so the character grid's bindings display it,
 * and the background image changes with each view. Busy state and error dialogs go through the
 * MainLauncher window given to the constructor.
 */
using CharacterEditor.API.D2Char;
using SelvaNo.BLL.RESTAPI;
using SelvaNo.Util;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace SelvaNo
{
    /// <summary>
    /// Interaction logic for Arsenal.xaml
    /// </summary>
    public partial class Arsenal : UserControl
    {
        /// <summary>
        /// Owning launcher, used for its Loading overlay and as the parent of error dialogs.
        /// </summary>
        private MainLauncher window;
        private PersonagemAPI PersonagemAPI { set; get; }
        public Arsenal(MainLauncher _window)
        {
            InitializeComponent();
            window = _window;
        }

        /// <summary>
        /// Returns without touching the view when offline or when the name has fewer than two
        /// characters, so whatever view was shown stays as it is.
        /// </summary>
        public async Task BuscarChar(string charname)
        {
            if (!Network.IsConnected()) return;

            if (charname.Length < 2) return;


            // A new API client is created on every search and kept in the property.
            PersonagemAPI = new PersonagemAPI();

            CharSaveResponse charResp = await PersonagemAPI.GetCharSave(charname);
            // A null response and a Progression below 1 both count as not found; e.g. Progression
            // 0 sends the panel back to the search view.
            if (charResp != null && charResp.Progression >= 1)
            {

                // Binding the response is what fills the character grid's fields.
                DataContext = charResp;

                Image background = new Image();
                background.Source = new BitmapImage(new Uri($"pack://application:,,,/SelvaNo;component/Resources/arsenal.png"));
                Background = new System.Windows.Media.ImageBrush(background.Source);

                // The two grids are swapped so only one view is visible at a time.
                GridPersonagem.Visibility = Visibility.Visible;
                GridPesquisa.Visibility = Visibility.Hidden;

            }
            else
            {
                DataContext = null;
                Image background = new Image();
                background.Source = new BitmapImage(new Uri($"pack://application:,,,/SelvaNo;component/Resources/prearsenal.png"));
                Background = new System.Windows.Media.ImageBrush(background.Source);


                GridPersonagem.Visibility = Visibility.Hidden;
                GridPesquisa.Visibility = Visibility.Visible;
            }
        }


        private async void ButtonPesquisar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Carregando(true);
                if (!string.IsNullOrEmpty(InputName.Text.Trim()))
                {
                    // The name is lowercased and stripped of spaces before the lookup, e.g. " Foo
                    // Bar " becomes "foobar", and that normalized form is what BuscarChar
                    // length-checks.
                    await BuscarChar(InputName.Text.ToLower().Replace(" ", "").Trim());
                }
            }
            catch(Exception er)
            {
                // Any exception from the lookup, including from the API call, ends up in this
                // dialog instead of escaping the async void handler.
                await DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + er.Message);
            }
            finally
            {
                // Runs after errors too, so the overlay is hidden once the dialog returns.
                Carregando(false);
            }
        }

        /// <summary>
        /// Being async void lets it await the error dialog, but callers cannot wait for it to
        /// finish.
        /// </summary>
        public async void Carregando(bool ocupado)
        {
            try
            {

                if (ocupado)
                {
                    window.Loading.Visibility = Visibility.Visible;
                }
                else
                {
                    window.Loading.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception er)
            {
                await DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + er.Message);
            }
        }

        private async void ButtonVoltar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Restores the same state BuscarChar sets when nothing is found, and also empties
                // the search box.
                InputName.Text = string.Empty;
                DataContext = null;
                Image background = new Image();
                background.Source = new BitmapImage(new Uri($"pack://application:,,,/SelvaNo;component/Resources/prearsenal.png"));
                Background = new System.Windows.Media.ImageBrush(background.Source);


                GridPersonagem.Visibility = Visibility.Hidden;
                GridPesquisa.Visibility = Visibility.Visible;
            }
            catch (Exception er)
            {
                await DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + er.Message);
            }
        }

        /// <summary>
        /// Returns the Diablo II save folder from the registry "Save Path" value when that value is
        /// set, otherwise a Save folder under the current directory; the returned folder is created
        /// if it is missing.
        /// </summary>
        private string GetLocalSave()
        {
            // Created first so the fallback folder exists even when the registry read fails.
            var saveFolder = Directory.GetCurrentDirectory() + "\\Save";
            if (!Directory.Exists(saveFolder))
            {
                Directory.CreateDirectory(saveFolder);
            }

            try
            {

                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Blizzard Entertainment\Diablo II"))
                {
                    if (key != null)
                    {
                        Object o = key.GetValue("Save Path");
                        if (o != null)
                        {
                            saveFolder = o.ToString();
                            if (!Directory.Exists(saveFolder))
                            {
                                Directory.CreateDirectory(saveFolder);
                            }

                        }
                    }
                }

                return saveFolder;
            }
            catch (Exception)
            {
                // On failure the default Save folder, created above, is returned.
                return Directory.GetCurrentDirectory() + "\\Save";
            }
        }
    }
}
