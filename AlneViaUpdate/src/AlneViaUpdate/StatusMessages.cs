namespace AlneViaUpdate
{
    class StatusMessages
    {
        public string GetMessage(int id)
        {
            switch (id)
            {
                case 0: return "alneVia® Software Update Manager\r\n=================================\r\n";
                case 1: return "\r\nInstallierte Version wird geprüft ...";
                case 2: return "Installierte Version gefunden.";
                case 3: return "\r\nVerbindung zum Update-Server wird aufgebaut ...";
                case 4: return "Update-Informationen empfangen.";
                case 5: return "Download wird vorbereitet ...";
                case 6: return "\r\nUpdate wird heruntergeladen ...";
                case 8: return "\r\nDownload abgeschlossen.\r\nNeue Dateien werden installiert ...";
                case 9: return "Der Update-Server antwortet nicht.\r\nBitte versuchen Sie es später erneut.";
                case 10: return "\r\nUpdate abgeschlossen.\r\nalneVia wird neu gestartet ...";
                case 40: return "\r\nalneVia.exe wurde nicht gefunden.\r\nDas Update wird beendet.";
                case 41: return "\r\nDie installierte Version kann nicht aktualisiert werden.\r\nDas Update wird beendet.";
                case 42: return "\r\nDer Download konnte nicht gestartet werden.\r\nDas Update wird beendet.";
                case 43: return "\r\nKeine Internetverbindung.\r\nDas Update wird beendet.";
                case 44: return "\r\nDer Download ist fehlgeschlagen.\r\nDas Update wird beendet.";
                case 45: return "\r\nDie installierte Version ist aktuell.\r\nDas Update wird beendet.";
                case 46: return "\r\nDie neuen Dateien konnten nicht installiert werden.\r\nDas Update wird beendet.";
                default: return "";
            }
        }
    }
}
