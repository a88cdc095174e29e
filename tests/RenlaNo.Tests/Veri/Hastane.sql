-- Testlerin hastane verisi: tesis, SYS muayenesi, Medula takiplerinin hizmetleri (TKP20: 20 ya da daha az, TKP30: 20'den fazla).
insert into Tesis (tesisKodu, tesisAdi, saglikNetKullanici, saglikNetsifre) values ('11111111', 'Deneme Hastanesi', 'sysKullanici', 'sysSifre')
insert into muayene (SYSTakipNo) values ('SYS100')
insert into epikriz (SYSTakipNo, EPIKRIZ_BILGISI_BASLIK, EPIKRIZ_BILGISI_ACIKLAMA) values ('SYS100', 'Şikayet', 'Boğaz ağrısı')
insert into muayeneTani (SYSTakipNo, ICD10, ICD10_ADI) values ('SYS100', 'J06.9', 'Akut üst solunum yolu enfeksiyonu'), ('SYS100', 'I10', 'Esansiyel hipertansiyon')
insert into recete (SYSTakipNo, RECETE_NUMARASI, RECETE_TARIHI, RECETE_TURU, RECETE_TURU_ADI, HEKIM_KIMLIK_NUMARASI) values ('SYS100', 'R100', '13.12.2026', '1', 'Normal', '20000000046')
insert into receteIlac (RECETE_NUMARASI, ILAC_BARKODU, ILAC_ADI, KUTU_ADETI, ILAC_KULLANIM_SEKLI, ILAC_KULLANIM_SEKLI_ADI, ILAC_KULLANIM_SAYISI, ILAC_KULLANIM_DOZU, ILAC_KULLANIM_PERIYODU, ILAC_KULLANIM_PERIYODU_BIRIMI, ILAC_KULLANIM_PERIYODU_BIRIMI_ADI)
values ('R100', '8699001', 'Parasetamol 500 mg', '1', '1', 'Ağızdan', '3', '1', '1', '3', 'Gün'), ('R100', '8699002', 'Amlodipin 5 mg', '2', '1', 'Ağızdan', '1', '1', '1', '3', 'Gün')
insert into hareketler (takipNo, seans, adet, bransKodu, drTescilNo, islemTarihi, raporTakipNo, butKodu) values ('TKP20', 1, 1, '3200', '12345', '13.12.2026', '', '520030'), ('TKP20', 2, 2, '3200', '12345', '13.12.2026', '', '530010'), ('TKP30', 1, 1, '3200', '12345', '13.12.2026', '', '520030')
insert into hareketlerIS (takipNo, seans, adet, bransKodu, drTescilNo, islemTarihi, raporTakipNo, butKodu) values ('TKP20', 1, 1, '3200', '12345', '13.12.2026', '', '700100'), ('TKP30', 1, 1, '3200', '12345', '13.12.2026', '', '700100')
insert into Anamnez_Icd (takipNo, seans, adet, bransKodu, drTescilNo, islemTarihi, raporTakipNo, butKodu) values ('TKP20', 1, 1, '3200', '12345', '13.12.2026', '', 'J06.9')
insert into gelisDetay (takipNo, adet, bransKodu, drTescilNo, islemTarihi, butKodu) values ('TKP20', 1, '3200', '12345', '13.12.2026', '901000'), ('TKP20', 1, '3200', '12345', '13.12.2026', '901010')
insert into gelisDetay (takipNo, adet, bransKodu, drTescilNo, islemTarihi, butKodu) values
('TKP30', 1, '3200', '12345', '13.12.2026', '9000000'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9010001'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9020002'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9030003'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9040004'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9050005'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9060006'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9070007'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9080008'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9090009'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9100010'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9110011'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9120012'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9130013'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9140014'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9150015'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9160016'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9170017'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9180018'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9190019'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9200020'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9210021'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9220022'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9230023'),
('TKP30', 1, '3200', '12345', '13.12.2026', '9240024')
GO
