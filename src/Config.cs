/*
 * Exposes launcher settings as properties computed from the current state of the options screen
 * and the main window's language box, read fresh on every get. The setters store nothing, so each
 * value reflects the controls at the moment it is read.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SelvaNo
{
    public class Config
    {
        /// <summary>
        /// Source of the paths, toggles and radio buttons read by the getters; it is left null by
        /// the parameterless constructor.
        /// </summary>
        private Opcoes opcoes { set; get; }
        private MainLauncher mainLauncher { set; get; }
        public Config()
        {

        }

        /// <summary>
        /// Both arguments are cast, so anything other than an Opcoes and a MainLauncher throws
        /// InvalidCastException.
        /// </summary>
        public Config(object op, object main)
        {
            opcoes = (Opcoes)op;
            mainLauncher = (MainLauncher)main;
        }

        public string Diretorio
        {
            set
            {

            }

            get
            {
                // Empty path text falls back to the working directory.
                if (!string.IsNullOrEmpty(opcoes.EntryCaminho.Text)) return opcoes.EntryCaminho.Text;
                else return Directory.GetCurrentDirectory();
            }
        }

        public int Exibicao
        {
            set
            {
                
            }
            get
            {
                // Returns 0 when the window radio is checked, 1 otherwise.
                if ((bool)opcoes.RadioJanela.IsChecked)
                {

                    return 0;
                }
                else return 1;
            }
        }

        public bool Glide
        {
            set
            {

            }
            get
            {
                return opcoes.ToggleGlide.IsOn;
            }
        }

        public bool DSound
        {
            set
            {

            }
            get
            {
                return opcoes.ToggleSound.IsOn;
            }
        }

        public bool Maphack
        {
            set
            {

            }
            get
            {
                return opcoes.ToggleMapHack.IsOn;
            }

        }

        public string Linguagem
        {
            set
            {

            }
            get
            {
                // A null selection or a null Code yields the fallback "04".
                var lang = ((SelvaNo.Util.Linguagens)mainLauncher.ComboLang.SelectedValue)?.Code;
                return lang ?? "04";
            }
        }

        public int Mode
        {
            set
            {

            }
            get
            {
                // Returns 0 for simple, 1 for advanced, and 2 when neither radio is checked.
                if ((bool)opcoes.RadioSimples.IsChecked)
                {

                    return 0;
                }
                else if ((bool)opcoes.RadioAvancado.IsChecked)
                {

                    return 1;
                }
                else return 2;
                

            }
        }

    }
}
