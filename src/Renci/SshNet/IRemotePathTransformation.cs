namespace Renci.SshNet
{
    /// <summary>
    /// Provides functionality to transform a remote file/directory path.
    /// </summary>
    public interface IRemotePathTransformation
    {
        /// <summary>
        /// Transforms the specified remote path.
        /// </summary>
        /// <param name="path">The path to transform.</param>
        /// <returns>The transformed path.</returns>
        string Transform(string path);
    }
}
