using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using SelvaNo.Util;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SelvaNo
{
    /// <summary>
    /// Janela principal do launcher: abas Jogo e Arsenal, idioma e opções
    /// </summary>
    public partial class MainLauncher : MetroWindow
    {
        private Opcoes opcoes;

        public MainLauncher()
        {
            InitializeComponent();
            try
            {
                ComboLang.ItemsSource = Linguagens.Lista();
                opcoes = new Opcoes(this);
                TabJogo.Content = new Jogo(this);
                TabArsenal.Content = new Arsenal(this);
                opcoes.Carregar();
            }
            catch (Exception ex)
            {
                DialogManager.ShowMessageAsync(this, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative);
            }
            // Só depois de carregar, para que mostrar o idioma salvo não grave Config.json de novo
            ComboLang.SelectionChanged += ComboLang_SelectionChanged;
        }

        private void ButtonOpcoes_Click(object sender, RoutedEventArgs e)
        {
            opcoes.Show();
            opcoes.Activate();
        }

        /// <summary>
        /// Grava o idioma escolhido em Config.json
        /// </summary>
        private async void ComboLang_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                opcoes.Salvar();
            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(this, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative);
            }
        }
    }
}
