using System;
using System.IO;
using Chilkat;
namespace Talnolia.TransClient.ALI
{
	/// <summary>
	/// Summary description for CTransEncryption.
	/// </summary>
	internal class CTransEncryption
	{
		#region Decalarations
		//Creating Instance for CTransConstants Class
		CTransConstants TransConstants;
		//Creation object to encrypt and decrypt string.
		Crypt2 ObjCrypt;
		#endregion
		#region Constructors
		/// <summary>
		/// Constructs the encryption class instance.
		/// </summary>
		public CTransEncryption()
		{
            ObjCrypt = new Crypt2();//Initializing the Crypt object.
			TransConstants=new CTransConstants();
			ObjCrypt.UnlockComponent(TransConstants.CONST_UNLOCK_COMPONENT);
		}
		#endregion

		#region EncrypByte
		/// <summary>
		/// EncryptByte is used to encrypt the given byte array using Chilkat.Crypt2 library
		/// by passing password, algorithm set.
		/// </summary>
		/// <param name="pByte">
		/// Plain text 'byte' to be encrypted..
		/// </param>
		/// <returns>
		/// Encrypted 'byte' array.
		/// </returns>
		public byte[] EncryptByte(byte[] pByte)
		{
			try
			{
				byte[] ExraxtArray = ObjCrypt.CompressBytes(pByte);//Gets byte[].
				ObjCrypt.UnlockComponent(TransConstants.CONST_UNLOCK_COMPONENT);//unlock the component.
				ObjCrypt.CryptAlgorithm = TransConstants.CONST_CRYPT_ALGORITHM;//Setting algorithm.
					
				char[] ResCharArray = new char[TransConstants.CONST_PASSWORD.Length];//Temp char array.
				byte[] ResByteArray = new byte[ResCharArray.Length];//Temp byte array.
				ResCharArray=TransConstants.CONST_PASSWORD.ToCharArray();//Convert passwoed to char array.
			
				//Converting char array to byte array.
				for (int Count = 0; Count < ResCharArray.Length; Count++)
				{
					ResByteArray[Count] = Convert.ToByte(ResCharArray[Count]);//Casting to byte and storing.
				}
				ObjCrypt.SecretKey = ResByteArray;//Constructs SecretKey.
			
				return ObjCrypt.EncryptBytes(ExraxtArray);//Returns encrypted byte array.
					        
			}
			catch(Exception errEncrytBytes)
			{
				throw errEncrytBytes;
			}
		}
		#endregion
			
		#region DecryptBase64
		/// <summary>
		/// This method is used decrypt the string using Chilkat.Crypt2 library
		/// </summary>
		/// <param name="pSource">encrypted 'string'.</param>
		/// <returns>The decrypted 'string'.</returns>
		public string DecryptBase64(string pSource)
		{
			try
			{
				ObjCrypt.UnlockComponent(TransConstants.CONST_UNLOCK_COMPONENT);//unlock the component.
				ObjCrypt.CryptAlgorithm = TransConstants.CONST_CRYPT_ALGORITHM;//Setting algorithm.
				
				char[] ResCharArray = new char[TransConstants.CONST_PASSWORD.Length];//Temp char array.
				byte[] ResByteArray = new byte[ResCharArray.Length];//Temp byte array.
				ResCharArray=TransConstants.CONST_PASSWORD.ToCharArray();//Convert passwoed to char array.
			
				//Converting char array to byte array.
				for (int Count = 0; Count < ResCharArray.Length; Count++)
				{
					ResByteArray[Count] = Convert.ToByte(ResCharArray[Count]);//Casting to byte and storing.
				}
				ObjCrypt.SecretKey = ResByteArray;//Constructs SecretKey.
			
				return ObjCrypt.DecryptStringENC(pSource);//Returns decrypted string.
					        
			}
			catch(Exception errDecrytBase64)
			{
				throw errDecrytBase64;
			}
		}
		#endregion
			
		#region EncrypytBase64
		/// <summary>
		/// This method is used encrypt the string using Chilkat.Crypt2 library
		/// </summary>
		/// <param name="pSource">'string' to be encrypted.</param>
		/// <returns>The encrypted 'string'.</returns>
		public string EncryptBase64(string pSource)
		{
			try
			{
				ObjCrypt.UnlockComponent(TransConstants.CONST_UNLOCK_COMPONENT);//unlock the component.
				ObjCrypt.CryptAlgorithm = TransConstants.CONST_CRYPT_ALGORITHM;//Setting algorithm.
				
				char[] ResCharArray = new char[TransConstants.CONST_PASSWORD.Length];//Temp char array.
				byte[] ResByteArray = new byte[ResCharArray.Length];//Temp byte array.
				ResCharArray=TransConstants.CONST_PASSWORD.ToCharArray();//Convert passwoed to char array.
			
				//Converting char array to byte array.
				for (int Count = 0; Count < ResCharArray.Length; Count++)
				{
					ResByteArray[Count] = Convert.ToByte(ResCharArray[Count]);//Casting to byte and storing.
				}
				ObjCrypt.SecretKey = ResByteArray;//Constructs SecretKey.
			
				return ObjCrypt.EncryptStringENC(pSource);//Returns encrypted string.
					        
			}
			catch(Exception errEncrytBase64)
			{
				throw errEncrytBase64;
			}
		}
		#endregion

		#region DecryptByte
		/// <summary>
		/// This method is used decrypt the byte using Chilkat.Crypt2 library
		/// </summary>
		/// <param name="pByte">encrypted 'byte[]'.</param>
		/// <returns>The decrypted 'byte[]'.</returns>
		public byte[] DecryptByte(byte[] pByte)
		{
			try
			{
				ObjCrypt.UnlockComponent(TransConstants.CONST_UNLOCK_COMPONENT);//unlock the component.
				ObjCrypt.CryptAlgorithm = TransConstants.CONST_CRYPT_ALGORITHM;//Setting algorithm.
				
				char[] ResCharArray = new char[TransConstants.CONST_PASSWORD.Length];//Temp char array.
				byte[] ResByteArray = new byte[ResCharArray.Length];//Temp byte array.
				ResCharArray=TransConstants.CONST_PASSWORD.ToCharArray();//Convert passwoed to char array.
			
				//Converting char array to byte array.
				for (int Count = 0; Count < ResCharArray.Length; Count++)
				{
					ResByteArray[Count] = Convert.ToByte(ResCharArray[Count]);//Casting to byte and storing.
				}
				ObjCrypt.SecretKey = ResByteArray;//Constructs SecretKey.
			
				byte[] DecryptBytesByte=ObjCrypt.DecryptBytes(pByte);//Gets decrypted byte array.
				return ObjCrypt.InflateBytes(DecryptBytesByte);//Gets bye[] after inflating.
					        
			}
			catch(Exception errDecrytByte)
			{
				throw errDecrytByte;
			}
		}
		#endregion
		#region Encrypt
		/// <summary>
		/// Encrypts the given string.
		/// </summary>
		/// <param name="pSource">
		/// 'string' to be encrypted.
		/// </param>
		/// <returns>
		/// Encrypted 'string'.
		/// </returns>
		public string Encrypt(string pSource)
		{
			try
			{
				string ResultString;//The resultant string.
				byte[] ResultByte = EncryptByte(System.Text.Encoding.UTF8.GetBytes(pSource));//Gets resultent byte[].
				ResultString = ConvertBytesToString(ResultByte);//converting byte[] to character array.
				return ResultString;//containing encrypted string.
					
			}
			catch(Exception errEncrypt)
			{
				throw errEncrypt;
			}
		}
		#endregion
			
		#region ConvertBytesToString
		/// <summary>
		/// Converts byte array to character array.
		/// </summary>
		/// <param name="pSource">byte array.</param>
		/// <returns>character array.</returns>
		public string ConvertBytesToString(byte[] pSource)
		{
			try
			{
				
				//Creating character array to collect easily convrted byte array values.
				char[] CharArray=new char[pSource.Length];
				//Loop used to convert all elements in the byte array to char array.
				for(int i=0;i<CharArray.Length;i++)
				{
					//Storing coverted ispecific elements.
					CharArray[i]=(char)pSource[i];
				}
				//Creating an instance for StringBuilder class.
				System.Text.StringBuilder StrBuilder=new System.Text.StringBuilder();
				//Adding all character array to sring builder.
				StrBuilder.Append(CharArray);
				//Returning it as string.
				return StrBuilder.ToString();
			}
			catch(Exception errBytesToChar)
			{
				//Throw exception in calling method.
				throw errBytesToChar;
			}
		}
		#endregion

		#region ConvertStringToBytes
		/// <summary>
		/// Converts string to byte array
		/// </summary>
		/// <param name="pSource">string to be converted.</param>
		/// <returns>byte array.</returns>
		public byte[] ConvertStringToBytes(string pSource)
		{
			try
			{
				//Converting the string to character array
				char[] CharArray=pSource.ToCharArray();
				//Converting character array to byte array.
				byte[] ByteArray=new byte[CharArray.Length];
                //Loop used to convert all elements in the byte array to char array.
				for(int i=0;i<CharArray.Length;i++)
				{
					//Storing coverted ispecific elements.
					ByteArray[i]=(byte)CharArray[i];
				}
				//Returning converted string.
				return ByteArray;
			}
			catch(Exception err)
			{
				//Throw exception in calling method.
				throw err;
			}
		}
		#endregion

		#region Decrypt
		/// <summary>
		/// Decrypts the given string.
		/// </summary>
		/// <param name="pSource">
		/// Encrypted 'string'.
		/// </param>
		/// <returns>
		/// Decrypted original 'string'.
		/// </returns>
		public string Decrypt(string pSource)
		{
			try
			{
				string ResultString;//The resultant string.
				byte[] ResultByte = DecryptByte(ConvertStringToBytes(pSource));//Gets resultent byte[].
				ResultString = System.Text.Encoding.UTF8.GetString(ResultByte);//converting byte[] to string.
				return ResultString;//containing decrypted string.
			}
			catch(Exception errDecrypt)
			{
				throw errDecrypt;
			}
		}
		#endregion

		#region Encrypt(Byte)
		/// <summary>
		/// Encrypts the given byte array.
		/// </summary>
		/// <param name="pSource">
		/// 'byte[]' to be encrypted.
		/// </param>
		/// <returns>
		/// Encrypted 'string'.
		/// </returns>
		public string Encrypt(byte[] pSource)
		{
			try
			{
				string StrData;//The resultant string.
				byte[] bytResult = EncryptByte(pSource);//Gets resultent byte[].
				StrData= ConvertBytesToString(bytResult);//converting byte[] to character array.
				return StrData;
					
			}
			catch(Exception errEncrypt)
			{
				throw errEncrypt;
			}
		}
		#endregion
		#region Decrypt(Byte)
		/// <summary>
		/// Decrypts the given byte array.
		/// </summary>
		/// <param name="pSource">
		/// Encrypted 'byte[]'.
		/// </param>
		/// <returns>
		/// Decrypted original 'string'.
		/// </returns>
		public string Decrypt(byte[] pSource)
		{
			try
			{
				byte[] DecryptedByte;//The resultant byte[].
				DecryptedByte = DecryptByte(pSource);//Gets resultent byte[].
				return ConvertBytesToString(DecryptedByte);//converting byte[] to character array.
			}
			catch(Exception errDecrypt)
			{
				throw errDecrypt;
			}
		}
		#endregion
		#region DecryptAndLoadFileToStream
		/// <summary>
		/// This method is used to decrypt an xml file. This method will read dat stream from the given xml file 
		/// "fileNameWithPath" and decrypt data stream which is an encrypted data stream. Now this decrypted stream 
		/// will be send back to the application as Memory Stream type. 
		/// 
		/// </summary>
		/// <param name="pFileNameWithPath">File Name with Path as string</param>
		/// <returns>MemoryStream Type</returns>
		public static Stream DecryptAndLoadFileToStream(string pFileNameWithPath)
		{
			try
			{
				CTransEncryption CurrentInstance=new CTransEncryption();
				//Instantiate MemoryStream.
				Stream objDecMemStream = new MemoryStream();
				//Instantiate FileStream.
				FileStream strStreamForReadAndWrite = new FileStream(pFileNameWithPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				//Create Binary reader for Reading it.
				BinaryReader binReader = new BinaryReader(strStreamForReadAndWrite);
				//Get File Length
				int fileLength = Convert.ToInt32(strStreamForReadAndWrite.Length);
				//Instantiate byte[]
				byte[] fileByteElements = new byte[fileLength];
				//Read content of the filestream as byte[]
				binReader.Read(fileByteElements, 0, fileLength);
				//Now close the binary reader.
				binReader.Close();
				//Close FileStream
				strStreamForReadAndWrite.Close();
				//Get Decrypted Byte[]
				byte[] decryptedBytes = CurrentInstance.DecryptByte(fileByteElements);
				//Put the content in same memory stream.
				objDecMemStream.Write(decryptedBytes, 0, decryptedBytes.Length);
				//Position to 0
				objDecMemStream.Position=0;
				//Return the stream.
				return objDecMemStream;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		#endregion

		#region EncryptXmlFile
		/// <summary>
		/// This method will encrypt the given xml file and save it again under the same path.
		/// </summary>
		/// <param name="pFilePath">XML File path in the form of string.</param>
        public static void EncryptXmlFile(string pFilePath)
        {
			try
			{
				//Holds a reference for the XML file.
				FileStream fStream=new FileStream(pFilePath,System.IO.FileMode.OpenOrCreate,System.IO.FileAccess.Read);
				//Instantiate the binary reader object. 
				BinaryReader binReader=new BinaryReader(fStream);
				//Reads the length of the file.
				int binLen=Convert.ToInt32(fStream.Length);
				//Instantiates byte array with respect to the length.
				byte[] byteReader=new byte[binLen];
				//Read the binary content of the stream into the byte array.
				binReader.Read(byteReader, 0, binLen);
				//Closing binary reader.
				binReader.Close();
				//Closing file stream.
				fStream.Close();
				CTransEncryption ObjEncrypt=new CTransEncryption();
				//Encrypt the incoming file before the original is deleted.
				byte[] encryptBytes = ObjEncrypt.EncryptByte(byteReader);
				//Deletes the existing file for fresh creation.
				File.Delete(pFilePath);
                //Open the file with the same path to create a nm/encrypted xml file.
				FileStream openStream=new FileStream(pFilePath,System.IO.FileMode.OpenOrCreate,System.IO.FileAccess.ReadWrite);
				//Instantiate filewriter class.
				BinaryWriter binWriter=new BinaryWriter(openStream);
				//write the encryted values.
				binWriter.Write(encryptBytes);
				//clode the filewriter object.
				binWriter.Close();
				//close the filestream.
				openStream.Close();
			}
			catch(Exception ex)
			{
				throw ex;
			}

		}
		#endregion
		#region CreateEncryptedXMLFile
		/// <summary>
		/// This method is used to create an encrypted xml file. Put the string value to be encrypted and 
		/// file name with path to write the encrypted file.
		/// </summary>
		/// <param name="pInputString">Pass the string to be encrypted as string.</param>
		/// <param name="pFileNameWithPath">Pass the path with file name.</param>
		public static void CreateEncryptedXMLFile(string pInputString,string pFileNameWithPath)
		{
			try
			{
				CTransEncryption currentInstance=new CTransEncryption();
				//Get the in put string converted to bytes.
				byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(pInputString);
				//Get Encrypted byte[]
				byte[] encryptedInputData = currentInstance.EncryptByte(inputBytes);
				FileStream fStream=new FileStream(pFileNameWithPath,System.IO.FileMode.Create,System.IO.FileAccess.ReadWrite);
				BinaryWriter binWriter=new BinaryWriter(fStream);
				binWriter.Write(encryptedInputData);
				binWriter.Close();
				fStream.Close();
			}
			catch(Exception ex)
			{
				throw ex;
			}


		}
		#endregion
		#region CreateEncryptedXMLFileStream

		/// <summary>
		/// This method is used to create encypted file stream from a given input file stream. This given stream will be 
		/// converted to byte[] and then will be encrypted. Now it is converted to memory stream object.
		/// </summary>
		/// <param name="pInputStream">Stream to be encrypted.</param>
		/// <returns>Stream Type</returns>
		public static Stream CreateEncryptedXMLFileStream(Stream pInputStream)
		{
			try
			{
				CTransEncryption currentInstance=new CTransEncryption();
				//Instantiate byte
				byte[] inputBytes=new byte[pInputStream.Length];
				//Position the stream to 0.
				pInputStream.Position =0;
				//Read Stream Content to byte.
				ReadFully(pInputStream,inputBytes);
				//Instantiate encrypteddata into a bytes
				byte[] encryptedInputData = currentInstance.EncryptByte(inputBytes);
				//Create stream
				Stream strResStream=new MemoryStream();
				//Write encypted data.
				strResStream.Write(encryptedInputData,0,Convert.ToInt32(encryptedInputData.Length));
				//Position the stream to 0.
				strResStream.Position=0;
				return strResStream;
			}
			catch(Exception ex)
			{
				throw ex;
			}


		}
		#endregion
		#region CreateEncryptedXMLFile
		/// <summary>
		/// This method will write the content of the stream as an encrypted byte stream to the file 
		/// given with respect user's global machine space.
		/// </summary>
		/// <param name="pInputStream">the input stream to be encrypted</param>
		/// <param name="pFileNameWithPath">Filename to be created with path</param>
		public static void CreateEncryptedXMLFile(Stream pInputStream,string pFileNameWithPath)
		{
			try
			{
				//Position the stream to 0.
				pInputStream.Position =0;
				//Get class instance

				CTransEncryption currentInstance=new CTransEncryption();
				//Instantiate byte
				byte[] inputBytes=new byte[pInputStream.Length];
                
				//Read Stream Content to byte.
				ReadFully(pInputStream,inputBytes);
				//Instantiate encrypteddata into a bytes
				byte[] encryptedInputData = currentInstance.EncryptByte(inputBytes);
				FileStream fStream=new FileStream(pFileNameWithPath,System.IO.FileMode.Create,System.IO.FileAccess.ReadWrite);
				BinaryWriter binWriter=new BinaryWriter(fStream);
				binWriter.Write(encryptedInputData);
				binWriter.Close();
				fStream.Close();
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		#endregion
		#region ReadFully
		/// <summary>
		/// Reads the stream into the whole buffer, as one Read may return fewer bytes.
		/// </summary>
		private static void ReadFully(Stream pStream,byte[] pBuffer)
		{
			int offset=0;
			while(offset<pBuffer.Length)
			{
				int n=pStream.Read(pBuffer,offset,pBuffer.Length-offset);
				if(n<=0)
				{
					break;
				}
				offset+=n;
			}
		}
		#endregion
		#region DecryptAndLoadStreamToStream

		/// <summary>
		/// This method is used to decrypt the encrypted stream this will return MemoryStream type. 
		/// </summary>
		/// <param name="pEncryptedStream">Encrypted Stream</param>
		/// <returns>MemoryStream Type</returns>
		public static Stream DecryptAndLoadStreamToStream(Stream pEncryptedStream)
		{
			try
			{
				CTransEncryption currentInstance=new CTransEncryption();
				//Position the stream to 0.
				pEncryptedStream.Position =0;
				//Instantiate MemoryStream class.
				Stream objStream = new MemoryStream();
				//Get the length of the stream.
				int fileLength = Convert.ToInt32(pEncryptedStream.Length);
				//Instantiate the byte array.
				byte[] fileByteElements = new byte[fileLength];
				//Read the stream contents into the array.
				ReadFully(pEncryptedStream,fileByteElements);
				//Decrypt the byte array.
				byte[] decryptedBytes = currentInstance.DecryptByte(fileByteElements);
				//write the content into the stream object
				objStream.Write(decryptedBytes, 0, decryptedBytes.Length);
				//Position the stream to 0.
				objStream.Position=0;
				//Return the stream.
				return objStream;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		#endregion
	}
}
