/*
 * Plays sound files through WPFMediaKit media elements held by a single, lazily created instance.
 * With bStopPrevious, or for the zipped variants, one shared player is stopped and given the new
 * file, so the new sound replaces the old one. Otherwise each call builds its own player and keeps
 * it in a list, so sounds overlap. PlayZippedArticulation first extracts a missing file from a
 * sounds.zip package into a language folder, then plays it. The MediaEnded and MediaFailed
 * handlers close the finished player, unhook and drop per-call players, and pass failures on
 * through the MediaFailed event.
 */
using System;
using System.Collections.Generic;
using WPFMediaKit.DirectShow.MediaPlayers;

namespace SharedElements.Tools
{

    /// <summary>
    /// Dient dem Abspielen von Überbegriff-Ton-Dateien
    /// </summary>
    public sealed class SoundServices
    {
        /// <summary>
        /// Wird ausgelöst, wenn eine Sounddatei nicht abgespielt werden konnte.
        /// </summary>
        public event EventHandler<MediaFailedEventArgs> MediaFailed;

        #region Private Felder
        /// <summary>
        /// Singleton-Simulation
        /// Sorgt dafür, dass nur eine Instanz des SoundServices existiert.
        /// </summary>
        private static SoundServices s_oInstance;

        /// <summary>
        /// Logger des SoundServices
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger(typeof(SoundServices));

        /// <summary>
        /// MediaPlayer-Instanz des SoundServices
        /// </summary>
        private WPFMediaKit.DirectShow.Controls.MediaUriElement m_oInstancePlayer;

        /// <summary>
        /// Liste der MediaPlayer-Objekte.
        /// </summary>
        private List<WPFMediaKit.DirectShow.Controls.MediaUriElement> m_oMediaPlayer = new List<WPFMediaKit.DirectShow.Controls.MediaUriElement>();
        #endregion Private Felder

        #region Konstruktor
        /// <summary>
        /// Privater Konstruktor. Wird verwendet, um die Singleton-Simulation im Property Instance sicher zu stellen.
        /// </summary>
        private SoundServices()
        {
            // The shared player is configured between BeginInit and EndInit. Its two handlers are
            // attached once here and stay attached, because the handlers below never unhook the
            // shared player.
            m_oInstancePlayer = new WPFMediaKit.DirectShow.Controls.MediaUriElement();
            m_oInstancePlayer.BeginInit();
            m_oInstancePlayer.LoadedBehavior = MediaState.Pause;
            m_oInstancePlayer.MediaEnded += new System.Windows.RoutedEventHandler(Player_MediaEnded);
            m_oInstancePlayer.MediaFailed += new EventHandler<MediaFailedEventArgs>(Player_MediaFailed);
            m_oInstancePlayer.Loop = false;
            m_oInstancePlayer.EndInit();
        }
        #endregion Konstruktor

        #region Öffentliche Methoden
        /// <summary>
        /// Sicherstellung des Singleton-Prinzips. Liefert die einzige Instanz des SoundServices.
        /// </summary>
        public static SoundServices Instance
        {
            // Built on first access and reused afterwards. The private constructor makes this the
            // only way to obtain an instance.
            get
            {
                if (s_oInstance == null) 
                {
                    s_oInstance = new SoundServices();
                }

                return s_oInstance;
            }
        }

        /// <summary>
        /// Spielt Wave-Dateien in Sounds-Verzeichnis im Path des Skeletts
        /// </summary>
        public void PlayWaveFile(string strSoundLocation, string strWaveFile, bool bStopPrevious)
        {
            // The check is ordinal and case-sensitive. "beep" becomes "beep.wav", but "beep.WAV"
            // also gets ".wav" appended and becomes "beep.WAV.wav".
            if (!strWaveFile.EndsWith(".wav", StringComparison.Ordinal))
            {
                strWaveFile = strWaveFile + ".wav";
            }

            // Location and name are joined with no separator, so strSoundLocation must already end
            // with one, e.g. "C:\Sounds\" + "beep.wav".
            PlayWaveFile(strSoundLocation + strWaveFile, bStopPrevious);
        }

        public void PlayWaveFile(string strSoundFile, bool bStopPrevious)
        {
            // A missing file is only logged. Nothing plays and no event is raised.
            if (System.IO.File.Exists(strSoundFile))
            {
                try
                {
                    // With bStopPrevious the shared player is reused: it is stopped if it has a
                    // source, given the new file and started, so only one such sound plays at a
                    // time.
                    if (bStopPrevious)
                    {
                        // Stop is only called once a source has been set; on the first call the
                        // player has none.
                        if (m_oInstancePlayer.Source != null)
                        {
                            m_oInstancePlayer.Stop();
                        }

                        // new Uri(path) needs an absolute path. A relative one throws
                        // UriFormatException, which the general catch below logs.
                        m_oInstancePlayer.Source = new Uri(strSoundFile);
                        m_oInstancePlayer.Play();
                    }
                    else
                    {
                        // A separate player with the same settings as the shared one is built for
                        // this call, so it can play alongside other sounds.
                        WPFMediaKit.DirectShow.Controls.MediaUriElement oInstancePlayer = new WPFMediaKit.DirectShow.Controls.MediaUriElement();
                        oInstancePlayer.BeginInit();
                        oInstancePlayer.Source = new Uri(strSoundFile);
                        oInstancePlayer.LoadedBehavior = MediaState.Pause;
                        oInstancePlayer.MediaFailed += new EventHandler<MediaFailedEventArgs>(Player_MediaFailed);
                        oInstancePlayer.MediaEnded += new System.Windows.RoutedEventHandler(Player_MediaEnded);
                        oInstancePlayer.Loop = false;
                        oInstancePlayer.EndInit();
                        oInstancePlayer.Play();

                        // Kept in the list so it stays referenced until Player_MediaEnded or
                        // Player_MediaFailed removes it.
                        m_oMediaPlayer.Add(oInstancePlayer);
                    }
                    
                }
                catch (InvalidOperationException e)
                {
                    // Exceptions are logged and not rethrown, so the caller gets no sign that
                    // playback failed.
                    log.Error("System.InvalidOperationException '" + e.Message + "' beim Versuch die Sounddatei '" + strSoundFile + "' abzuspielen", e);
                }
                catch (System.IO.IOException e)
                {
                    log.Error("System.IO.Exception: '" + e.Message + "' ist beim Zugriff auf die Datei '" + strSoundFile + "' aufgetreten", e);
                }
                catch (Exception e)
                {
                    log.Error(e.GetType() + ": '" + e.Message + "' beim Versuch die Sounddatei '" + strSoundFile + "' abzuspielen", e);
                }
            }
            else
            {
                log.Error("Die Sounddatei '" + strSoundFile + "' wurde nicht gefunden.");
            }
        }

        public void PlayZippedArticulation(string strSoundLocation, string strBaseDir, string strLanguage, string strWaveNumber, string strExtension)
        {
            // A null or empty number means there is nothing to play. The method returns without
            // logging.
            if (string.IsNullOrEmpty(strWaveNumber))
            {
                return;
            }

            // The language folder is appended with a backslash. Location "C:\Snd\" and language
            // "de" give "C:\Snd\de\", and the file checked is then "C:\Snd\de\17.wav" for number
            // "17" and extension "wav".
            strSoundLocation = string.Format(@"{0}{1}\", strSoundLocation, strLanguage);

            // The package is only read when the file is not on disk yet, so an extracted file
            // serves every later call.
            if (!System.IO.File.Exists(strSoundLocation + strWaveNumber + "." + strExtension))
            {
                // The archive is always "sounds.zip" directly under strBaseDir. Package.Open sits
                // outside any try, so a missing or unreadable archive throws to the caller instead
                // of being logged.
                string strZippedFile = string.Format(@"{0}\sounds.zip", strBaseDir);
                using (System.IO.Packaging.Package oPackage = System.IO.Packaging.Package.Open(strZippedFile, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    // CreatePartUri turns "17.wav" into "/17.wav", so only entries at the package
                    // root can match.
                    Uri oSelectedEntry = new Uri(strWaveNumber + "." + strExtension, UriKind.Relative);
                    Uri oPart = System.IO.Packaging.PackUriHelper.CreatePartUri(oSelectedEntry);
                    // If the part is absent nothing is extracted, and the check below then logs
                    // the file as not found.
                    if (oPackage.PartExists(oPart))
                    {
                        System.IO.Packaging.PackagePart oPackagePart = oPackage.GetPart(oPart);
                        if (oPackagePart != null)
                        {
                            ExtractPackagePart(strSoundLocation, oPackagePart);
                        }
                    }
                }
            }

            // This second check covers both a file that already existed and one just extracted.
            if (System.IO.File.Exists(strSoundLocation + strWaveNumber + "." + strExtension))
            {
                try
                {
                    // Articulation always goes through the shared player, replacing anything it
                    // was playing.
                    if (m_oInstancePlayer.Source != null)
                    {
                        m_oInstancePlayer.Stop();
                    }

                    m_oInstancePlayer.Source = new Uri(strSoundLocation + strWaveNumber + "." + strExtension);
                    m_oInstancePlayer.Play();
                }
                catch (InvalidOperationException e)
                {
                    log.Error("System.InvalidOperationException '" + e.Message + "' beim Versuch die Sounddatei '" + strSoundLocation + strWaveNumber + "." + strExtension + "' abzuspielen", e);
                }
                catch (System.IO.IOException e)
                {
                    log.Error("System.IO.Exception: '" + e.Message + "' ist beim Zugriff auf die Datei '" + strSoundLocation + strWaveNumber + "." + strExtension + "' aufgetreten", e);
                }
                catch (Exception e)
                {
                    log.Error(e.GetType() + ": '" + e.Message + "' beim Versuch die Sounddatei '" + strSoundLocation + strWaveNumber + "." + strExtension + "' abzuspielen", e);
                }
            }
            else
            {
                log.Error("Die Sounddatei '" + strSoundLocation + strWaveNumber + "." + strExtension + "' wurde nicht gefunden.");
            }
        }


        /// <summary>
        /// Spielt Wave-Dateien im angegebenen Sound-Verzeichnis
        /// </summary>
        public void PlayZippedWaveFile(string strSoundLocation, string strWaveFile)
        {
            // Uses the same extension rule as PlayWaveFile. Despite the name, this method opens no
            // archive and only plays an existing file on the shared player.
            if (!strWaveFile.EndsWith(".wav", StringComparison.Ordinal))
            {
                strWaveFile = strWaveFile + ".wav";
            }

            if (System.IO.File.Exists(strSoundLocation + strWaveFile))
            {
                try
                {
                    if (m_oInstancePlayer.Source != null)
                    {
                        m_oInstancePlayer.Stop();
                    }

                    m_oInstancePlayer.Source = new Uri(strSoundLocation + strWaveFile);
                    m_oInstancePlayer.Play();

                }
                catch (InvalidOperationException e)
                {
                    log.Error("System.InvalidOperationException '" + e.Message + "' beim Versuch die Sounddatei '" + strSoundLocation + strWaveFile + "' abzuspielen", e);
                }
                catch (System.IO.IOException e)
                {
                    log.Error("System.IO.Exception: '" + e.Message + "' ist beim Zugriff auf die Datei '" + strSoundLocation + strWaveFile + "' aufgetreten", e);
                }
                catch (Exception e)
                {
                    log.Error(e.GetType() + ": " + e.Message + "' beim Versuch die Sounddatei '" + strSoundLocation + strWaveFile + "' abzuspielen", e);
                }
            }
            else
            {
                log.Error("Die Sounddatei '" + strSoundLocation + strWaveFile + "' wurde nicht gefunden.");
            }
        }
        #endregion
        #region Private Methoden
        private void ExtractPackagePart(string strDestinationDir, System.IO.Packaging.PackagePart oPart)
        {
            // Part URIs start with "/", e.g. "/17.wav", and are appended to the directory. Going
            // through Uri.LocalPath yields a file-system path, and UnescapeDataString turns
            // escapes in the part name, such as %20, back into literal characters.
            string strDestinationFile = string.Format("{0}{1}", strDestinationDir, oPart.Uri);
            Uri oUri = new Uri(strDestinationFile);
            System.IO.FileInfo oDestFile = new System.IO.FileInfo(Uri.UnescapeDataString(oUri.LocalPath));
            // Creates the language folder the first time a file is extracted into it.
            if (!System.IO.Directory.Exists(oDestFile.Directory.FullName))
            {
                System.IO.Directory.CreateDirectory(oDestFile.Directory.FullName);
            }

            // FileMode.Create overwrites any file of the same name that already exists.
            using (System.IO.FileStream sourceStream = new System.IO.FileStream(oDestFile.FullName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                CopyStream(oPart.GetStream(), sourceStream);
            }
        }

        private void CopyStream(System.IO.Stream source, System.IO.Stream target)
        {
 	        byte[] buffer = new byte[4096];
	        int read;
	        // Read returns 0 only at the end of the stream, which ends the loop. Each pass writes
	        // only the bytes actually read, so a 10000-byte part goes out as 4096, 4096 and 1808
	        // bytes.
	        while ((read = source.Read(buffer, 0, 4096)) > 0)
	        {
		        target.Write(buffer, 0, read);
	        }
        }
        #endregion
        #region EventHandler
        /// <summary>
        /// Schließt den fehlgeschlagenen Player und gibt den Fehler weiter.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Player_MediaFailed(object sender, MediaFailedEventArgs e)
        {
            (sender as System.Windows.FrameworkElement).Dispatcher.BeginInvoke((Action)(() =>
            {
                // Runs later on the element's dispatcher thread, posted there by the BeginInvoke
                // above. The player is closed whether it is the shared one or a per-call one.
                if (sender is WPFMediaKit.DirectShow.Controls.MediaUriElement)
                {
                    WPFMediaKit.DirectShow.Controls.MediaUriElement player = sender as WPFMediaKit.DirectShow.Controls.MediaUriElement;
                    player.Close();

                    // The shared player keeps its handlers so it can be reused. Per-call players
                    // are unhooked and removed from the list, so this service holds no further
                    // reference to them.
                    if (player != m_oInstancePlayer)
                    {
                        player.MediaFailed -= Player_MediaFailed;
                        player.MediaEnded -= Player_MediaEnded;
                        m_oMediaPlayer.Remove(player);
                    }

                    // Subscribers receive the failed player as sender, together with the original
                    // failure arguments.
                    if (MediaFailed != null)
                    {
                        MediaFailed(sender, e);
                    }
                }
            }));
        }

        /// <summary>
        /// Schließt den Player nach dem Abspielen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Player_MediaEnded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Does the same cleanup as the failure handler, but runs directly rather than through
            // the dispatcher and raises no event.
            if (sender is WPFMediaKit.DirectShow.Controls.MediaUriElement)
            {
                WPFMediaKit.DirectShow.Controls.MediaUriElement player = sender as WPFMediaKit.DirectShow.Controls.MediaUriElement;
                player.Close();

                if (player != m_oInstancePlayer)
                {
                    player.MediaFailed -= Player_MediaFailed;
                    player.MediaEnded -= Player_MediaEnded;
                    m_oMediaPlayer.Remove(player);
                }
            }
        }
        #endregion
    }
}
