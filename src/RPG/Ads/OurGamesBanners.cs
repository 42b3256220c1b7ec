/*
 * Downloads a list of banners for the chosen platform and size, then fetches each listed image in
 * turn and puts it on the matching renderer. Activate builds the list address and starts the
 * request, and Update polls it each frame. The first finished download is parsed as the list,
 * because loadBanner is still false. Each later download is taken as a texture, and urlId indexes
 * both bannersPatch and bannersRenders. A request error stops the polling.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class OurGamesBanners : MonoBehaviour
{
	const string DATA_URL="http://www.gamesdata.example/DataGames/";
	const string DATA_URL2="/Banners";
	const string DATA_URL3="/_banners.dat";

	public int dataSizeX;
	public int dataSizeY;
	
	public Platforms platform;
	
	public enum Platforms
	{
		Mac,
		iPad,
		Win8,
		Linux,
		Android
	}
	
	private List<Texture> banners=new List<Texture>();
	private Renderer[] bannersRenders;

	private List<string> bannersPatch=new List<string>();
	private List<string> bannersUrl=new List<string>();
	private bool load;
	private bool loadBanner;
	private string url;
	private WWW wwwData;
	private int urlId;

	public void Activate(Renderer[] renders)
	{		
		bannersRenders=renders;
		
		// The list address is DATA_URL, the platform name, DATA_URL2, the size written as
		// dataSizeX "x" dataSizeY (for example 256x128), and then DATA_URL3.
		url=GetUrlToList;
		wwwData=new WWW(url);
		load=true;
	}

	private void Update()
	{
		if(load)
		{
			if(wwwData.isDone)
			{
				if(!loadBanner)
				{
					loadBanner=true;
					load=false;
					
					StringReader st=new StringReader(wwwData.text);
					
					string s="";
					string s1="";
					string s2="";
					int i;
					// The list is read three lines per entry: a file name, a link and a status.
					// Reading stops at the end of the text, at a status of "[END]", or after 2000
					// entries. Only "[OK]" entries are kept.
					for(i=0;i<2000;i++)
					{
						s2=null;
						s1=null;
						s=null;
						s=st.ReadLine();
						if(s==null)
						{
							break;
						}
						s1=st.ReadLine();
						if(s1==null)
						{
							break;
						}
						s2=st.ReadLine();
						if(s2==null)
						{
							break;
						}
						
						if(s2=="[END]")
						{
							break;
						}
						else if(s2=="[OK]")
						{
							bannersPatch.Add(GetUrlFolder+s);
							bannersUrl.Add(s1);
						}
					}
					
					// With no kept entries, load stays false and no image is requested.
					if(bannersUrl.Count>0)
					{
						load=true;
						// The post-increment leaves urlId one past the index being downloaded,
						// which is why the renderer below is looked up at urlId-1.
						wwwData=new WWW(bannersPatch[urlId++]);
					}
				}
				else
				{
					banners.Add(wwwData.texture);
					// Banners beyond the number of renderers are still stored in banners but are
					// not shown.
					if(urlId-1<bannersRenders.Length)
					{
						bannersRenders[urlId-1].material.SetTexture("_MainTex",wwwData.texture);
					}
					
					if(urlId<bannersPatch.Count)
					{
						wwwData=new WWW(bannersPatch[urlId++]);
					}
					else
					{
						print(bannersUrl.Count);
						load=false;
					}
				}
			}
			
			// An error on any request, list or image, ends the chain, and the remaining images are
			// never requested.
			if(!string.IsNullOrEmpty(wwwData.error))
			{
				load=false;
			}
		}
	}
	
	public List<Texture> GetBanners
	{
		get
		{
			return banners;
		}
	}
	
	public bool IsDataFile()
	{
		return false;
	}
	
	private string GetUrlToList
	{
		get
		{
			return
				DATA_URL
					+platform+
						DATA_URL2+
							dataSizeX+
								"x"+
									dataSizeY+
										DATA_URL3
											;
		}
	}
	
	/// <summary>
	/// Same path as the list up to the size folder, ending in "/" so a file name from the list can
	/// be appended.
	/// </summary>
	private string GetUrlFolder
	{
		get
		{
			return
				DATA_URL
					+platform+
						DATA_URL2+
							dataSizeX+
								"x"+
									dataSizeY+
										"/"
											;
		}
	}
}
