using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using SelvaNo.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows;

namespace SelvaNo
{
    /// <summary>
    /// Janela de opções: fica viva enquanto o launcher roda, pois Config lê os seus controles.
    /// </summary>
    public partial class Opcoes : MetroWindow
    {
        private MainLauncher mainLauncher;

        public Opcoes(MainLauncher _mainLauncher)
        {
            InitializeComponent();
            mainLauncher = _mainLauncher;
        }

        /// <summary>
        /// Grava as opções e o idioma em Config.json, que Jogo lê ao jogar
        /// </summary>
        public void Salvar()
        {
            File.WriteAllText("Config.json", new JavaScriptSerializer().Serialize(new Config(this, mainLauncher)));
        }

        /// <summary>
        /// Mostra nos controles o que Config.json guarda; sem Config.json, grava-o com os valores padrão
        /// </summary>
        public void Carregar()
        {
            if (!File.Exists("Config.json")) Salvar();
            Dictionary<string, object> listaConf = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(File.ReadAllText("Config.json"));

            EntryCaminho.Text = listaConf["Diretorio"].ToString();
            RadioJanela.IsChecked = listaConf["Exibicao"].ToString() == "0";
            RadioTelaCheia.IsChecked = !RadioJanela.IsChecked;
            ToggleGlide.IsOn = listaConf["Glide"].ToString() == "True";
            ToggleSound.IsOn = listaConf["DSound"].ToString() == "True";
            ToggleMapHack.IsOn = listaConf["Maphack"].ToString() == "True";
            RadioSimples.IsChecked = listaConf["Mode"].ToString() == "0";
            RadioAvancado.IsChecked = listaConf["Mode"].ToString() == "1";
            mainLauncher.ComboLang.SelectedItem = mainLauncher.ComboLang.Items.Cast<Linguagens>().FirstOrDefault(l => l.Code == listaConf["Linguagem"].ToString());
        }

        private async void ButtonSalvar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Salvar();
                Hide();
            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(this, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative);
            }
        }

        /// <summary>
        /// Fechar só esconde a janela e desfaz o que não foi salvo
        /// </summary>
        private async void Opcoes_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
            try
            {
                Carregar();
            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(mainLauncher, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative);
            }
        }
    }
}
