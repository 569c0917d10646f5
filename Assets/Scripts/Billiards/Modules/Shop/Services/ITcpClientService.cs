namespace Assets.Scripts.Billiards.Modules.Shop.Services
{
    public interface ITcpClientService
    {
        void Connect( string host, int port );

        string GetResponse();

        /// <summary>
        /// This overload lets the caller choose the buffer size; uint rules out negatives.
        /// </summary>
        string GetResponse( uint bufferSize );

        string SendMessage( string message );

        void CloseConnection();
    }
}
