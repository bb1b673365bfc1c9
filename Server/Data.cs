/*
 * Converts a command, an optional ASCII message and a four-level nested list of bool or byte cells
 * to and from a byte array. The byte constructor reads a command and a message, while ToByte
 * writes the command and the flattened BB grid.
 */
using System;
using System.Collections;
using System.Text;

namespace Server
{
	/// <summary>
	/// Each command is written and read as its Int32 value: Login 0, Logout 1, Message 2, Null 3.
	/// </summary>
	enum Command
	{
		Login
		, Logout
		, Message
		, Null
	}
	class Data
	{		
		public String strMessage;
		/// <summary>
		/// Атомарная операция, используемая как для определения сообщения,
		/// так и для определения того, какую задачу необходимо выполнить в данный момент 
		/// (например, вход в систему, выход из системы, получение сообщения)
		/// </summary>
		public Command cmdCommand;
		/// <summary>
		/// Nested ArrayLists: layers hold rows, rows hold columns, columns hold cells, and each
		/// cell is a bool or a boxed byte.
		/// </summary>
		public ArrayList BB;
		
		public Data()
		{
			cmdCommand = Command.Null;
			strMessage = null;
			BB = new ArrayList ();
		}

		/// <summary>
		/// Reads the command from bytes 0–3 and the message length from bytes 4–7, so the array
		/// needs at least 8 bytes or BitConverter throws; BB stays null here.
		/// </summary>
		public Data(byte[] data)
		{			
			cmdCommand = (Command)BitConverter.ToInt32(data, 0);
			
			// Расщепление и выделение Длины строки, если таковая имеется
			int messageLen = BitConverter.ToInt32(data, 4);
			
			// Инициализация строки сообщения
			if(messageLen > 0 && messageLen <= data.Length - 8)
				strMessage = Encoding.ASCII.GetString(data, 8, messageLen);
			else
				strMessage = null;
		}

		public byte[] ToByte()
		{
			ArrayList destB = new ArrayList ();
			{   // convert bool into byte 
				byte[] destBB;
				byte bLayer = 0;
				byte bRow = 0;
				byte bColumn = 0;
				
				var result = new System.Collections.Generic.List<byte>();
				
				// Добавление первого элемента
				result.AddRange(BitConverter.GetBytes((int)cmdCommand));
				
				// Добавление второго элемента
				
				if (BB != null)
				{
					bLayer = (byte) BB.Count;
					for (int i = 0; i < bLayer; i++)
					{
						// bRow and bColumn end up holding the counts of the last row and column
						// visited.
						bRow = (byte) ((ArrayList) BB[i]).Count;
						for (int j = 0; j < ((ArrayList) BB[i]).Count; j++)
						{
							bColumn = (byte) ((ArrayList) ((ArrayList) BB[i])[j]).Count;
							for (int f = 0; f < ((ArrayList) ((ArrayList) BB[i])[j]).Count; f++)
							{
								for (int g = 0; g < ((ArrayList) ((ArrayList) ((ArrayList) BB[i])[j])[f]).Count; g++)
								{
									byte bb = 0;
									if (((ArrayList)((ArrayList)((ArrayList)BB[i])[j])[f])[g].GetType() == typeof(bool))
									{
										if ((bool)((ArrayList)((ArrayList)((ArrayList)BB[i])[j])[f])[g])
										{
                                            bb = 1;
										}
                                        else
                                        {
                                            bb = 0;
                                        }
									}
                                    else
                                    {
                                        // The unboxing cast throws if the cell is not a boxed
                                        // byte.
                                        bb = (byte)((ArrayList)((ArrayList)((ArrayList)BB[i])[j])[f])[g];
                                    }
									destB.Add(bb);
								}
							}
						}
					}
					destBB = (byte[])destB.ToArray(typeof(byte));
					// The length counts the three dimension bytes plus the cells; for example,
					// 1×2×3 columns of 4 cells gives 24 cells, so it writes 27 followed by 1, 2,
					// 3.
					result.AddRange(BitConverter.GetBytes(destBB.Length + 3));
					result.Add(bLayer);
					result.Add(bRow);
					result.Add(bColumn);
					result.AddRange(destBB);
				}
                else
                {
                    // A null BB writes only a zero length, with no dimension bytes.
                    result.AddRange(BitConverter.GetBytes(0));
                }
				return result.ToArray();
			}
		}
	}
}
