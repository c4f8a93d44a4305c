/*
 * Exception types for the hotel client. All of them derive from DigiCardHotelException, so callers
 * can catch them together. Each fixed-failure type takes its message from the application's
 * resources, so the text follows the resource culture. Connection and send failures wrap the
 * exception that caused them.
 */
namespace digiCardHotel {

  using System;

  using digiCardResort.Properties;

  /// <summary>
  /// An error reported by the hotel, or the base of the client's other errors.
  /// </summary>
  public class DigiCardHotelException : Exception {

    public DigiCardHotelException(string message) : base(message) { }
    public DigiCardHotelException(string message, Exception innerException) : base(message, innerException) { }
  }

  public class ConnectionFailureException : DigiCardHotelException {

    public ConnectionFailureException(Exception innerException) : base(Resources.digiCardHotelConnectionFailed, innerException) { }
  }

  public class SendFailureException : DigiCardHotelException {

    /// <summary>
    /// Shares the connection-failure message, so only the type and the inner exception tell a send
    /// failure apart.
    /// </summary>
    public SendFailureException(Exception innerException) : base(Resources.digiCardHotelConnectionFailed, innerException) { }
  }

  public class AcknowledgeTimeoutException : DigiCardHotelException {

    public AcknowledgeTimeoutException() : base(Resources.AcknowledgeTimeout) { }
  }

  public class ChecksumFailureException : DigiCardHotelException {

    public ChecksumFailureException() : base(Resources.ChecksumFailure) { }
  }

  public class CommandNotRecognisedException : DigiCardHotelException {

    public CommandNotRecognisedException() : base(Resources.CommandNotRecognised) { }
  }
}
