/*
 * Runs the launcher's game page. On construction it tries to start DEP.bat elevated, runs bcdedit
 * in the background and imports Connect.dll through regedit; when online it then downloads the
 * news list and a file manifest, and checks each manifest entry against the disk by size. The
 * result of that check decides which button shows: play, update or full client download. The
 * shared downloadMPQ flag carries the "large archive missing" case from ChecarArquivos back to
 * VerificarVersao. Downloads run on worker tasks and touch the UI only through Invoke, while
 * Config.json is reread before each launch to pick DLLs, registry presets and command-line
 * switches for Game.exe.
 */
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Diagnostics;
using SelvaNo.Util;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace SelvaNo
{
    /// <summary>
    /// Lógica interna para Jogo.xaml
    /// </summary>
    public partial class Jogo : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// Static, so every instance shares it; each constructor call overwrites it, and all
        /// dialogs and the loading overlay go through whichever window was set last.
        /// </summary>
        private static MainLauncher window;

        /// <summary>
        /// Set by ChecarArquivos when a missing file is one of the large archives, then read and
        /// reset by VerificarVersao to show the full-download button instead of the update button.
        /// </summary>
        private bool downloadMPQ;
        private SolidColorBrush colorRed = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 0, 0));
        private SolidColorBrush colorGray = new SolidColorBrush(System.Windows.Media.Color.FromRgb(60, 60, 60));
        private SolidColorBrush colorGray2 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(90, 90, 90));
        private SolidColorBrush colorOrange = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 69, 0));

        /// <summary>
        /// Captured once at construction, while the bare names such as "Config.json" and
        /// "Noticias.json" resolve against the current directory at call time.
        /// </summary>
        private string MeuDiretorio = Directory.GetCurrentDirectory();
        /// <summary>
        /// Rebuilt from scratch by ArgumentosEXE and appended after "-nofixaspect" when the game
        /// starts.
        /// </summary>
        private string Argumentos = string.Empty;
        bool MaphackCheck = true;

        public Jogo(MainLauncher _window)
        {
            InitializeComponent();

            try
            {
                window = _window;
                // Starts with the update button visible and play hidden, until a version check
                // passes or the offline branch below enables play.
                LiberarBotao(false);
                // The order matters: ArgumentosEXE adds " -skiptobnet" only when index 0 is
                // selected.
                ModoJogo.ItemsSource = new List<string> { "Multiplayer(Online)", "Single Player(Offline)" };
                ModoJogo.SelectedIndex = 0;

                OpcoesDownload.ItemsSource = new List<string> { "Download Jogo Completo [1.54Gb]" };

                // The "runas" verb asks Windows for elevation before running the batch file.
                Process DEP = new Process();
                DEP.StartInfo = new ProcessStartInfo
                {
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = true,
                    FileName = MeuDiretorio + "\\DEP.bat",
                    Verb = "runas"
                };
                try
                {
                    // A Win32Exception here, raised when the elevation prompt is declined or the
                    // file can't be started, is swallowed so construction goes on.
                    DEP.Start();
                }
                catch (System.ComponentModel.Win32Exception) { }
                // Fire-and-forget: the constructor doesn't wait for bcdedit, and its exit code is
                // discarded.
                _ = Task.Run(() =>
                {
                    return DesativarDEP("/set nx OptIn");
                });

                RegistrarReg(MeuDiretorio + "\\Connect.dll");

                // Without a network the news and manifest steps are skipped; offline mode is
                // preselected and play is enabled directly.
                if (Network.IsConnected())
                {
                    Inicializacao();
                }
                else
                {
                    TextAtualizado.Foreground = colorGray2;
                    TextAtualizado.Text = "Seu jogo está atualizado!";
                    ModoJogo.SelectedIndex = 1;
                    LiberarBotao(true);
                }
            }
            catch (Exception ex)
            {
                // A constructor can't await, so the dialog is shown without waiting for it.
                DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative);                
            }

        }

        /// <summary>
        /// se conectado na rede, realizar methodo
        /// </summary>
        public async void Inicializacao()
        {
            try
            {
                Carregando(true);

                // The manifest check runs only if the news file exists after the download attempt,
                // so an unreachable news file also skips the version check.
                bool xNoticia = await VerificarNoticias();
                
                if (xNoticia)
                {
                    _ = await VerificarVersao(false);
                }
                
            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative);
            }
            finally
            {
                // Runs on success, on a caught error and when the version check is skipped, so the
                // overlay never stays up.
                Carregando(false);
            }
            
        }

        /// <summary>
        /// Libera ou bloqueia a visibilidade dos botões
        /// </summary>
        /// <param name="libera"></param>
        private async void LiberarBotao(bool libera)
        {
            try
            {
                if (libera)
                {

                    ButtonJogar.Visibility = Visibility.Visible;
                    ButtonAtualizar.Visibility = Visibility.Collapsed;
                }
                else
                {

                    ButtonJogar.Visibility = Visibility.Collapsed;
                    ButtonAtualizar.Visibility = Visibility.Visible;
                }
                // The full-download button is hidden in both branches; only VerificarVersao makes
                // it visible again.
                ButtonDownloadFull.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative);
            }
        }
        /// <summary>
        /// Bloqueia tela enquanto faz verificação de arquivos
        /// </summary>
        /// <param name="ocupado"></param>
        public async void Carregando(bool ocupado)
        {
            try
            {
                if (ocupado)
                {
                    // Goes through the static window, so the overlay belongs to the window last
                    // passed to a constructor.
                    window.Loading.Visibility = Visibility.Visible;
                }
                else
                {
                    window.Loading.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative);
            }


        }
        /// <summary>
        /// Abre a loja no clique das promoções em destaque
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void BannerItemShop(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Process browser = new Process();
                browser.StartInfo.FileName = "https://store.game-server.example";
                browser.StartInfo.UseShellExecute = true;
                browser.Start();
            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative);
            }
        }

        /// <summary>
        /// Realiza o download do arquivos das notícias e abre as mesmas na Jogo Principal.
        /// </summary>
        public async Task<bool> VerificarNoticias()
        {
            try
            {
                await Task.Factory.StartNew(() =>
                {
                    // Download awaits only inside its catch, so the whole transfer runs
                    // synchronously inside this delegate and the await returns after the file is
                    // written; 398 is only the fallback size when the server sends no length.
                    Download("Noticias.json", "http://game-server.example/files/update/Noticias.json", 398);
                });

                CleanDownload();

                // The file isn't deleted before downloading, so a copy left from an earlier run
                // also counts as present.
                if (File.Exists("Noticias.json"))
                {
                    AbrirNoticias();
                    return true;
                }
                return false;

            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative);
                return false;
            }

        }
        public async void AbrirNoticias()
        {
            try
            {
                JavaScriptSerializer js = new JavaScriptSerializer();

                Noticias listaNoticia = new Noticias();

                string readText = File.ReadAllText("Noticias.json");
                // The JSON must be a top-level array of NoticiasItem objects; any other shape
                // throws and ends in the error dialog.
                listaNoticia.Noticia = js.Deserialize<List<Noticias.NoticiasItem>>(readText);

                ListNoticias.ItemsSource = listaNoticia.Noticia;

            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative);
            }

        }

        /// <summary>
        /// Compara Arquivos de Versão Local com o Servidor, And starta a função de download se baixar = true
        /// </summary>
        /// <param name="baixar"></param>
        private async Task<bool> VerificarVersao(bool baixar)
        {
            try
            {
                // Offline, the check reports success, so the play button can launch without
                // comparing files.
                if (!Network.IsConnected())
                {
                    return true;
                }

                // Deleted first so that a failed download can't leave an older manifest to be
                // read; ReadAllText then throws and the catch returns false.
                File.Delete(MeuDiretorio + "\\Filelist.dll");
                await Task.Factory.StartNew(() =>
                {
                    // The current file time makes each request URL distinct, so caches along the
                    // way don't serve an older copy; 6622 is only the fallback size.
                    Download("Filelist.dll", "http://game-server.example/files/update/newFilelist.dll?v=" + DateTime.Now.ToFileTime().ToString(), 6622);
                });

                CleanDownload();

                JavaScriptSerializer js = new JavaScriptSerializer();

                string readText = File.ReadAllText("Filelist.dll");
                List<FilesUpdate> ListaSistema = js.Deserialize<List<FilesUpdate>>(readText);
                // Drops null entries and any path that resolves outside the launcher directory
                // before anything is checked or written.
                ListaSistema = ListaSistema.Where(f => f != null && DentroDoDiretorio(f.Arquivo)).ToList();
                Dictionary<string, object> listaConf = js.Deserialize<Dictionary<string, object>>(File.ReadAllText("Config.json"));
                // Any Maphack value other than "False" counts as enabled; a missing key gives a
                // null Value, and the ToString call throws into the catch.
                MaphackCheck = listaConf.Where(op => op.Key == "Maphack").FirstOrDefault().Value.ToString() != "False";

                // With Maphack off, Maphack() renames BH.dll to _BH.dll, so its absence is
                // expected here and its entry is dropped rather than counted as outdated.
                if (MaphackCheck == false && !File.Exists("BH.dll"))
                {
                    ListaSistema.Remove(ListaSistema.Where(f => f.Arquivo == "BH.dll").FirstOrDefault());
                }

                // Hides the loading overlay before the file check and any downloads begin.
                Carregando(false);

                // In download mode ChecarArquivos fetches files first and then rechecks, so false
                // here means some file still fails after the update attempt.
                if (!await ChecarArquivos(ListaSistema, baixar))
                {
                    if (!downloadMPQ)
                    {
                        LiberarBotao(false);
                        CleanDownload();
                        TextAtualizado.Foreground = colorOrange;
                        TextAtualizado.Text = "Seu jogo está desatualizado!";
                        return false;
                    }
                    // Reset here so that the next check starts clean, since ChecarArquivos only
                    // ever sets the flag.
                    downloadMPQ = false;
                    ButtonDownloadFull.Visibility = Visibility.Visible;
                    ButtonJogar.Visibility = Visibility.Collapsed;
                    ButtonAtualizar.Visibility = Visibility.Collapsed;
                    CleanDownload();
                    return false;
                }
                else
                {
                    TextAtualizado.Foreground = colorGray2;
                    TextAtualizado.Text = "Seu jogo está atualizado!";
                    LiberarBotao(true);
                }
                CleanDownload();
                return true;
            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative);
                return false;
            }


        }

        /// <summary>
        /// Realiza download de um arquivo
        /// </summary>
        private async void Download(string Arquivo, string URL, long sizefile)
        {
            // Declared outside the try so the finally can close the response after an error.
            WebResponse response = null;
            try
            {
                WebRequest request = WebRequest.Create(URL);
                var httpWebRequest = request as HttpWebRequest;
                // With both timeouts unlimited, a stalled server keeps the worker thread blocked
                // until the connection ends.
                httpWebRequest.ReadWriteTimeout = int.MaxValue;
                httpWebRequest.Proxy = null;
                httpWebRequest.Method = "GET";
                httpWebRequest.KeepAlive = true;
                httpWebRequest.Timeout = Timeout.Infinite;
                response = request.GetResponse();

                // ContentLength is -1 when the server sends no length, and then the caller's
                // expected size scales the progress bar.
                long size = (int)response.ContentLength;
                if (size == -1)
                {
                    size = sizefile;
                }

                // This method runs on a worker task, so every control update is marshalled through
                // Invoke.
                StackProgresBar.Invoke(() => StackProgresBar.Visibility = Visibility.Visible);
                progressBar.Invoke(() => progressBar.Maximum = size);

                using (Stream responseStream = response.GetResponseStream())
                {
                    using (var file = File.Create(Arquivo))
                    {
                        LblArquivoBaixando.Invoke(() => LblArquivoBaixando.Text = "Baixando: " + Arquivo);
                        var buffer = new byte[4 * 1024];
                        int bytesRead;
                        // Copies in 4 KB chunks; Read returns 0 only at the end of the stream.
                        while ((bytesRead = responseStream.Read(buffer, 0, buffer.Length)) > 0)
                        {

                            file.Write(buffer, 0, bytesRead);
                            progressBar.Invoke(() => progressBar.Value = (int)file.Position);
                            try
                            {
                                // The value is truncated to a whole percent: 2048 of 4096 bytes
                                // shows "50%". Errors while updating the label are ignored so the
                                // transfer continues.
                                LblVelocidade.Invoke(() => LblVelocidade.Content = ((int)((progressBar.Value / progressBar.Maximum) * 100)).ToString() + "%");
                            }
                            catch { }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The dialog is raised through the window's dispatcher because this catch also
                // runs off the UI thread.
                await window.Invoke(() => DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative));
            }
            finally
            {
                response?.Close();
            }
        }

        private async void ButtonJogar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Carregando(true);
                ButtonJogar.IsEnabled = false;
                ButtonJogar.Opacity = 0.75;
                // Rechecks files without downloading; any mismatch leaves the game unstarted and
                // the buttons set by VerificarVersao.
                var retorno = await VerificarVersao(false);
                if (retorno)
                {

                    // Maphack and ArgumentosEXE await only in their catch blocks, so their file
                    // changes and the new Argumentos are complete before the next line.
                    Maphack();

                    ArgumentosEXE();

                    await Task.Delay(1000);
                    // With online mode and fullscreen, the command line becomes "-nofixaspect
                    // -skiptobnet -3dfx".
                    _ = await Task.Run(() => Process.Start(MeuDiretorio + "\\Game.exe", "-nofixaspect" + Argumentos));

                    /// ERROR WINDOWS UPDATE CHECK;
                    for (int i = 0; i < 3; i++)
                    {
                        // Polls three times, a second apart, for a Game process whose window title
                        // reports an exception; each one found is closed and the user is told to
                        // restart the computer.
                        await Task.Delay(1000);
                        var process = Process.GetProcesses().Where(p => p.ProcessName == "Game" && p.MainWindowTitle.Contains("Diablo II Exception")).FirstOrDefault();
                        if (process != null)
                        {
                            process.CloseMainWindow();

                            await DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Seu Windows realizou uma atualização! Será necessário reiniciar seu computador para resolver o problema.", MessageDialogStyle.Affirmative);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative);
            }
            finally
            {
                // Runs after any outcome, so the play button is usable again even when launching
                // fails.
                ButtonJogar.IsEnabled = true;
                ButtonJogar.Opacity = 1;
                Carregando(false);
            }

        }

        /// <summary>
        /// Limpa labels e troca visibilidade da ProgressBar
        /// </summary>
        private async void CleanDownload()
        {
            try
            {
                // Hidden rather than Collapsed keeps the panel's layout space reserved while no
                // download runs.
                StackProgresBar.Visibility = Visibility.Hidden;
                LblArquivoBaixando.Text = string.Empty;
                LblVelocidade.Content = string.Empty;
            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative);
            }
        }

        /// <summary>
        /// In check mode the first failing file ends the loop, so later entries aren't examined.
        /// </summary>
        private async Task<bool> ChecarArquivos(List<FilesUpdate> arquivos, bool baixar)
        {
            try
            {
                if (baixar)
                {
                    foreach (FilesUpdate files in arquivos)
                    {
                        if (File.Exists(files.Arquivo))
                        {
                            var byteSistema = new FileInfo(files.Arquivo).Length;
                            // A size mismatch triggers a download only for files under 150000000
                            // bytes that aren't one of the four named archives; those files are
                            // kept whatever their size.
                            if (byteSistema != files.Size && files.Size < 150000000 && files.Arquivo.ToLower() != "d2sfx.mpq" && files.Arquivo.ToLower() != "d2xtalk.mpq" && files.Arquivo.ToLower() != "d2xmusic.mpq" && files.Arquivo.ToLower() != "d2xvideo.mpq")
                            {
                                File.Delete(files.Arquivo);
                                await Task.Factory.StartNew(() =>
                                {
                                    Download(files.Arquivo, files.URL, files.Size);
                                });
                            }
                        }
                        else
                        {
                            await Task.Factory.StartNew(() =>
                            {
                                Download(files.Arquivo, files.URL, files.Size);
                            });
                        }
                    }
                    // After downloading, the same list is checked again without downloading, so
                    // the result reflects what actually reached the disk.
                    return await ChecarArquivos(arquivos, false);
                }
                else
                {
                    foreach (FilesUpdate files in arquivos)
                    {
                        if (File.Exists(files.Arquivo))
                        {
                            var byteSistema = new FileInfo(files.Arquivo).Length;
                            if (byteSistema != files.Size && files.Size < 150000000 && files.Arquivo.ToLower() != "d2sfx.mpq" && files.Arquivo.ToLower() != "d2xtalk.mpq" && files.Arquivo.ToLower() != "d2xmusic.mpq" && files.Arquivo.ToLower() != "d2xvideo.mpq")
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // A missing file outside these nine archive names means a plain update
                            // is needed and false is returned without setting the flag.
                            if (files.Arquivo.ToLower() != "d2sfx.mpq" && files.Arquivo.ToLower() != "d2xtalk.mpq" &&
                                files.Arquivo.ToLower() != "d2xmusic.mpq" && files.Arquivo.ToLower() != "d2char.mpq" &&
                                files.Arquivo.ToLower() != "d2data.mpq" && files.Arquivo.ToLower() != "d2exp.mpq" &&
                                files.Arquivo.ToLower() != "d2xvideo.mpq" && files.Arquivo.ToLower() != "d2speech.mpq" &&
                                files.Arquivo.ToLower() != "d2music.mpq")
                            {
                                return false;
                            }
                            // One of the nine archives is missing, so VerificarVersao offers the
                            // full client download instead of the update button.
                            downloadMPQ = true;
                            return false;
                        }
                    }
                    // Reached only when every entry exists with a matching size or is exempt from
                    // the size check.
                    return true;

                }

            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative);
                return false;
            }
        }

        /// <summary>
        /// acionada clique do botão atualizar que baixará em disco os arquivos faltantes de atualização
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ButtonAtualizar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Updating is refused while any Game process shows that title, since files in use
                // could be replaced.
                var jogosAbertos = Process.GetProcesses().Where(p => p.ProcessName == "Game" && p.MainWindowTitle.Contains("Diablo II")).Count();

                if (jogosAbertos >= 1)
                {
                    await DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Feche os jogos de Diablo II que você tem em aberto para atualizar o jogo.", MessageDialogStyle.Affirmative);
                    return;
                }
                Carregando(true);
                ButtonAtualizar.IsEnabled = false;
                ButtonAtualizar.Opacity = 0.75;
                // The result is ignored because VerificarVersao already sets the status text and
                // buttons itself.
                await VerificarVersao(true);
            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative);
            }
            finally
            {
                ButtonAtualizar.IsEnabled = true;
                ButtonAtualizar.Opacity = 1;
                Carregando(false);
            }
            
        }

        /// <summary>
        /// realiza leitura do arquivo Config.json para receber os parametros de execução e start-lo no methodo de chamada
        /// </summary>
        private async void ArgumentosEXE()
        {
            try
            {
                // Cleared first so that repeated launches don't accumulate switches.
                Argumentos = string.Empty;
                JavaScriptSerializer js = new JavaScriptSerializer();
                string readText = File.ReadAllText("Config.json");
                Dictionary<string, object> listaConf = js.Deserialize<Dictionary<string, object>>(readText);

                if (ModoJogo.SelectedIndex == 0)
                {
                    Argumentos += " -skiptobnet";
                }
                // With Exibicao "0" and Glide "True", windowed mode gets " -w -3dfx" and imports
                // modoJanela.reg; any other Exibicao value gets " -3dfx" with modoTelaCheia.reg.
                if (listaConf.Where(op => op.Key == "Exibicao").FirstOrDefault().Value.ToString() == "0")
                {
                    Argumentos += " -w";
                    if (listaConf.Where(op => op.Key == "Glide").FirstOrDefault().Value.ToString() == "True")
                    {
                        Argumentos += " -3dfx";
                        RegistrarReg(MeuDiretorio + "\\modoJanela.reg");
                    }
                }
                else
                {
                    Argumentos += " -3dfx";
                    RegistrarReg(MeuDiretorio + "\\modoTelaCheia.reg");
                }

                // Unlike the other keys, DSound may be absent: FirstOrDefault then returns a
                // default pair with a null Value, and dsound.dll is left as it is.
                var opcao = listaConf.Where(op => op.Key == "DSound").FirstOrDefault();
                if (opcao.Value != null)
                {
                    if (opcao.Value.ToString() == "True")
                    {
                        File.Copy(MeuDiretorio + "\\xdsound.dll", MeuDiretorio + "\\dsound.dll", true);
                    }
                    else
                    {
                        if (File.Exists(MeuDiretorio + "\\dsound.dll"))
                        {
                            File.Delete(MeuDiretorio + "\\dsound.dll");
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative);
            }



        }

        private bool DentroDoDiretorio(string arquivo)
        {
            if (string.IsNullOrEmpty(arquivo))
            {
                return false;
            }
            try
            {
                // A separator is appended so that a sibling folder with the same prefix fails, for
                // example base "C:\Game\" rejects "C:\Game2\x.dll". Relative names resolve against
                // the current directory.
                string baseDir = Path.GetFullPath(MeuDiretorio).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string destino = Path.GetFullPath(arquivo);
                return destino.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Paths that GetFullPath rejects count as outside the directory.
                return false;
            }
        }

        private async void RegistrarReg(string arg)
        {
            try
            {
                // "/s" makes regedit import the quoted file without asking; the process isn't
                // waited for.
                Process regedit = new Process();
                regedit.StartInfo = new ProcessStartInfo
                {
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = true,
                    FileName = "regedit.exe",
                    Arguments = "/s " + '"' + arg + '"'
                };
                regedit.Start();
            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative);
            }
        }

        private async void Maphack()
        {
            try
            {
                JavaScriptSerializer js = new JavaScriptSerializer();
                string readText = File.ReadAllText("Config.json");
                Dictionary<string, object> listaConf = js.Deserialize<Dictionary<string, object>>(readText);
                // "False" keeps one disabled copy: BH.dll is renamed to _BH.dll, or deleted when
                // _BH.dll already exists. Any other value restores BH.dll from _BH.dll if it is
                // missing.
                if (listaConf.Where(op => op.Key == "Maphack").FirstOrDefault().Value.ToString() == "False")
                {
                    MaphackCheck = false;
                    if (!File.Exists(MeuDiretorio + "\\_BH.dll"))
                    {
                        File.Move(MeuDiretorio + "\\BH.dll", MeuDiretorio + "\\_BH.dll");
                    }
                    else
                    {
                        File.Delete(MeuDiretorio + "\\BH.dll");
                    }
                }
                else
                {
                    MaphackCheck = true;
                    if (!File.Exists(MeuDiretorio + "\\BH.dll"))
                    {
                        File.Move(MeuDiretorio + "\\_BH.dll", MeuDiretorio + "\\BH.dll");
                    }
                    // Mode "0" copies UIS.dll and "1" copies UIA.dll over UI.dll; any other value
                    // leaves UI.dll untouched.
                    if (listaConf.Where(op => op.Key == "Mode").FirstOrDefault().Value.ToString() == "0")
                    {
                        File.Copy(MeuDiretorio + "\\UIS.dll", MeuDiretorio + "\\UI.dll", true);
                    }
                    else if (listaConf.Where(op => op.Key == "Mode").FirstOrDefault().Value.ToString() == "1")
                    {
                        File.Copy(MeuDiretorio + "\\UIA.dll", MeuDiretorio + "\\UI.dll", true);
                    }
                }
            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative);
            }
        }

        private async void OptionDownload_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // MouseButtonEventArgs derives from RoutedEventArgs, so the image click reuses the
                // button handler.
                ButtonDownloadFull_Click(sender,e);
            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative);
            }
        }

        private async void ButtonDownloadFull_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var browser = new Process();
                browser.StartInfo.FileName = "http://game-server.example/client";
                browser.StartInfo.UseShellExecute = true;
                browser.Start();
            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(window, "Launcher GalbeRix", "Ocorreu um erro inesperado: " + ex.Message, MessageDialogStyle.Affirmative);
            }
        }


        private async Task<int> DesativarDEP(string arguments)
        {
            ProcessStartInfo processStartInfo;
            try
            {
                // A 32-bit process on 64-bit Windows is redirected away from the real System32, so
                // Sysnative is used to reach the native cmd.exe that runs bcdedit.
                processStartInfo = new ProcessStartInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows),
                    Environment.Is64BitOperatingSystem && !Environment.Is64BitProcess ? "Sysnative\\cmd.exe" : "System32\\cmd.exe"),
                    "/c bcdedit " + arguments)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                };
                Process process = new Process
                {
                    StartInfo = processStartInfo
                };
                process.Start();
                await Task.Run(() =>
                {
                    process.WaitForExit();
                });
                // The process exit code is returned after waiting off the calling thread.
                return process.ExitCode;
            }
            catch
            {
                // A start failure also returns 0, the same value as a successful exit.
                return 0;
            }

        }

        private void ButtonRegistrar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process browser = new Process();
                browser.StartInfo.FileName = "https://online-portal.example/register";
                browser.StartInfo.UseShellExecute = true;
                browser.Start();
            }
            catch { }
        }
    }
}
